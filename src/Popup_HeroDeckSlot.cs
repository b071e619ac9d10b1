using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slots of the edited deck. _deckInfoDic holds only the last built deck, and m_CharaterType
/// mirrors its heroes for quick checks.
/// </summary>
public class Popup_HeroDeckSlot : MyUI {

		[SerializeField]
		Popup_HeroDeckSlotUnit[] _DeckUnits;

		List<DeckInfo> _deckInfoDic = new List<DeckInfo>();

		CharacterType[] m_CharaterType = new CharacterType[Common.DeckSlotNumber];
		
		// 현재 가지고 있는 덱의 기본 정보를 빌드한다
		public void BuildDeckListInfo(DeckInfo _deckInfo) {
			_deckInfoDic.Clear();
			
			IEnumerator enumerator = _deckInfo.GetHeroesEnumerator();
			int count = 0;
			while (enumerator.MoveNext()) {
				// Assumes the deck has no more heroes than _DeckUnits and Common.DeckSlotNumber.
				// An extra hero throws.
				if (_DeckUnits[count].MessageTarget == null) _DeckUnits[count].MessageTarget =  gameObject;
				m_CharaterType[count] = (CharacterType)(int)enumerator.Current;
				_DeckUnits[count++].SetHeroDeck((CharacterType)(int)enumerator.Current);
			}
			_deckInfoDic.Add(_deckInfo);
		}
		
		// 리스트에서 선택과 해제된 상황의 정보를 덱슬롯에 적용
		public void SetSelectHero(CharacterType _characterType) {

			// Toggles the hero: adds it to the first none slot, or removes it if already present.
			foreach(DeckInfo temp in _deckInfoDic) {
				// 현재 덱에 선택된 상황이 아니라면
				if(temp.isInDeckHero(_characterType) == -1) {
					// none 상황에 해당되는 슬롯에 들어가야 하는데...
					int idNone = temp.isInDeckHero(CharacterType.none);
					if(idNone == -1){
						
						// 만약 빈공간이 없다면 임시로 -1 값을 넣주어 덱사정보에 null 값이 들어가지 않게한다
						idNone = temp.TempisInDeckHero(-1);
						
						temp.SetHero(idNone, _characterType);

						m_CharaterType[idNone] = _characterType;
						_DeckUnits[idNone].SetHeroDeck(_characterType);
						
						
					}else{
						temp.SetHero(idNone, _characterType);
						
						_DeckUnits[idNone].SetHeroDeck(_characterType);

						m_CharaterType[idNone] = _characterType;
					}
				} else {
					// 만약 이미 선택된 상황이라면 덱에서 뺀다
					int idNumber = temp.isInDeckHero(_characterType);
					temp.SetHero(idNumber, CharacterType.none);
					
					_DeckUnits[idNumber].SetHeroDeck(CharacterType.none);
					
					m_CharaterType[idNumber] = CharacterType.none;
				}
			}
		}

		/// <summary>
		/// True if the hero is already in a slot or a slot is empty. Selecting it then either
		/// toggles it off or fills the gap.
		/// </summary>
		public bool CheckDeckSloat(CharacterType _CharacterType) {
			bool isEmptySlot = false;
			foreach(CharacterType char_type in m_CharaterType) {
				if(char_type == CharacterType.none || char_type == _CharacterType) {
					isEmptySlot = true;
					break;
				}
			}

			return isEmptySlot;
		}

	public int IsEmptyDeckSloat() {
		int emptySlot = 0;
		foreach(CharacterType char_type in m_CharaterType) {
			if(char_type == CharacterType.none) {
				emptySlot++;
			}
		}
		
		return emptySlot;
	}
		
		// 덱리스트를 끝까지 가져와라
		public IEnumerator GetSlotDeckEnumerator() {
			return _deckInfoDic.GetEnumerator();
		}
		
		// 추후 이벤트를 보내야 할 경우 아래 코드를 활용한다.
		public void UnSelectHero(CharacterType _CurrentHeroType) {
			Debug.Log("OnSelectHero : " + _CurrentHeroType);
			// 해당 이벤트를 Target 오브젝트에게 보내라
			MessageTarget.SendMessage("UnSelectHero", _CurrentHeroType);
		}

}
