/*
 * Owns the hero list grid for one page. It instantiates unit widgets from a prefab into fixed
 * parent slots and tracks them in one list, which the controller uses to count or flip deck
 * states. Each unit's MessageTarget is this object, so unit messages arrive here as UnSelectHero,
 * SelectHero or BuyabledHero and are forwarded unchanged by SendMessage to this object's own
 * MessageTarget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_HeroDeckList : MyUI {

		/// <summary>
		/// Parent slots are indexed by the _parent argument of AddHeroListUnit; the controller
		/// passes 0 to 9, so ten entries are needed.
		/// </summary>
		[SerializeField]
		Transform[] m_Transform = null;
		
		[SerializeField]
        Popup_HeroDeckListUnit _uiUnitAsset;
		List<Popup_HeroDeckListUnit> _deckInfoDic = new List<Popup_HeroDeckListUnit>();
		
		// 해당 리스트에 할당한다
		public void AddHeroListUnit(HeroCharacterInfo info, int _parent, MyDeckState _MyDeckState) {
			Popup_HeroDeckListUnit heroInfo = BuildHeroListUnit(info);
			// The unit is reparented after Instantiate, then its scale and position are reset so
			// it sits at its slot's origin.
			heroInfo.transform.parent = m_Transform[_parent];
			heroInfo.transform.localScale = Vector3.one;
			heroInfo.transform.localPosition = Vector3.zero;
			heroInfo.SetHeroListPage(info.HeroID, _MyDeckState);
			heroInfo.gameObject.name = info.HeroID.ToString();
			_deckInfoDic.Add(heroInfo);
		}
		
		// 히어로 리스트에서 정보를 만든다
        Popup_HeroDeckListUnit BuildHeroListUnit(HeroCharacterInfo info) {
			Popup_HeroDeckListUnit tempData = (Popup_HeroDeckListUnit)Instantiate(_uiUnitAsset);
			tempData.MessageTarget = this.gameObject;

			return tempData;
		}

		// 덱리스트를 초기화한다
		public void ClearHeroListUnits() {
			// Every unit's GameObject is destroyed before the list is emptied, so redrawing a page
			// never keeps units from the previous one.
			foreach(Popup_HeroDeckListUnit temp in _deckInfoDic) {
				Destroy(temp.gameObject);
			}
			_deckInfoDic.Clear();
		}
		
		// 현재 선택되지 않은 Hero가 몇개인지 확인하라
		public int IsUnSelectedDeckList() {
			int deckListNumber = 0;
			// Counts only units on the current page whose state is UNSELECTED, meaning purchased
			// heroes that are not in the deck.
			foreach(Popup_HeroDeckListUnit temp in _deckInfoDic) {
				if(temp.GetDeckState == MyDeckState.UNSELECTED) {
					deckListNumber++;
				}
			}
			return deckListNumber;
		}
		
		// 선택된 상태를 취소하라
		public void DisableCheck(CharacterType _CharacterType) {

			// Only the first unit of this character type in SELECTED state is switched and
			// redrawn. The break stops at it, and nothing happens if no unit matches.
			foreach(Popup_HeroDeckListUnit temp in _deckInfoDic) {
				if(temp.CharacterType == _CharacterType && temp.GetDeckState == MyDeckState.SELECTED) {
					temp.GetDeckState = MyDeckState.UNSELECTED;
					temp.SetHeroList ();
					break;
				}
			}
		}
		
		// 선택된 상태로 변경하라
		public void EnableCheck(CharacterType _CharacterType) {
			foreach(Popup_HeroDeckListUnit temp in _deckInfoDic) {
				if(temp.CharacterType == _CharacterType && temp.GetDeckState == MyDeckState.UNSELECTED) {
					temp.GetDeckState = MyDeckState.SELECTED;
					temp.SetHeroList ();
					break;
				}
			}
		}
		
		// 덱리스트를 끝까지 가져와라
		public IEnumerator GetListDeckEnumerator() {
			return _deckInfoDic.GetEnumerator();
		}

		// 추후 이벤트를 보내야 할 경우 아래 코드를 활용한다.
		public void UnSelectHero(CharacterType _CurrentHeroType) {
	
			Debug.Log("OnSelectHero : " + _CurrentHeroType);
			// 해당 이벤트를 Target 오브젝트에게 보내라
			MessageTarget.SendMessage("UnSelectHero", _CurrentHeroType);
		}
		
		// 추후 이벤트를 보내야 할 경우 아래 코드를 활용한다.
		public void SelectHero(CharacterType _CurrentHeroType) {
			
			Debug.Log("OnSelectHero : " + _CurrentHeroType);
			// 해당 이벤트를 Target 오브젝트에게 보내라
			MessageTarget.SendMessage("SelectHero", _CurrentHeroType);
		}

	public void BuyabledHero(CharacterType _CurrentHeroType) {
		
		Debug.Log("BuyabledHero : " + _CurrentHeroType);
		MessageTarget.SendMessage("BuyabledHero", _CurrentHeroType);
	}
}
