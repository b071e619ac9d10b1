/*
 * Shows the jump hero's deck in a row of slot widgets and keeps a per-hero dictionary of deck data
 * that is used to patch that deck later. BuildDeckListInfo styles the team button from the user's
 * deck count, fills the slots from the jump deck's heroes and records that deck. UpdateDeckPatch
 * then empties every other deck and writes purchased heroes back into the recorded jump deck. A
 * finished drag on the lobby camera triggers a scroll snap, and hero selection is forwarded by
 * message name to MessageTarget.
 */
using System.Collections;
using System.Collections.Generic;
using P31RestKit.Json;
using UnityEngine;

public class MyUIMainLobbyHeroDeck : MyUI
{
	[SerializeField]
	private MyUIMainLobbyHeroDeckSlot[] _MyuiSlots;

	[SerializeField]
	private UIDraggableCameraForMainLobby _draggableCamera;

	[SerializeField]
	private MyNGUIScrollSnapForMainLobby _scrollSnap;
	
	[SerializeField]
	private UISprite _teamBtn;
	
	/// <summary>
	/// Only BuildDeckListInfo fills this, and only under the jump key; UpdateDeckPatch reads it.
	/// </summary>
	public Dictionary<HeroType, DeckInfo> _deckInfoDic = new Dictionary<HeroType, DeckInfo>();

	private Vector3 _draggableCameraOriginPos;

	private void Awake()
	{
		// Each finished drag starts SnapStart, which snaps the scroll view.
		_draggableCamera.onDragFinished = OnDragFinished;
		_draggableCameraOriginPos = _draggableCamera.transform.localPosition;
		_scrollSnap.Init(4, 0, MessageTarget);
	}

	private void OnDragFinished()
	{
		StartCoroutine("SnapStart");
	}

	private void SnapStart()
	{
		_scrollSnap.Snap();
	}
	
	public void BuildDeckListInfo(HeroType hero, DeckInfo _deckInfo)
	{
		
		DeckListInfo _deckinfolist = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo;
		// This counts the slots left empty out of four. A sizeOfDeck of 0 gives 4, which selects
		// the glowing, larger team button; a sizeOfDeck of 1 gives 3, which selects the plain 150
		// by 48 button.
		int emptyDeck = 4 - _deckinfolist.sizeOfDeck();
		if(emptyDeck == 4)
		{
			_teamBtn.spriteName = "btn_m02_glow";
			_teamBtn.transform.localScale = new Vector3(175f,75f,1f);
		}
		else
		{
			_teamBtn.spriteName = "btn_m02";
			_teamBtn.transform.localScale = new Vector3(150f,48f,1f);
		}

		if (hero == HeroType.jump) {
			Debug.Log ("hero : " + hero);
	
						int index = 0;
						IEnumerator e = _deckInfo.GetHeroesEnumerator ();
						// The hero count must not exceed the length of the slot array.
						while (e.MoveNext ()) {
								// Empty (none) entries keep depth 10; real heroes take DeckDepth
								// from their character data.
								int depth = 10;
				CharacterData characterData;
								CharacterType charType = (CharacterType)e.Current;
								if (charType != CharacterType.none) {
										characterData = DataManager.GetCharacterData (charType);
										depth = characterData.DeckDepth;
								}
								// The array index is read before index++ runs, so slot i receives
								// deck index i; for example, the third hero goes to slot 2 with
								// index 2.
								_MyuiSlots [index].SetHeroDeck (index++, charType, depth);
						}
						// Dictionary.Add throws if jump is already a key, so a second call for
						// jump on the same instance fails here.
						_deckInfoDic.Add(hero, _deckInfo);
				}
	
		}
	
	public void UpdateDeckPatch ()
	{
		DeckListInfo _deckinfolist = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo;

				// First pass: every position of every deck except jump is set to none.
				IEnumerator deckEnum = _deckinfolist.GetDeckInfoDicEnumerator();
				while(deckEnum.MoveNext())
				{
						KeyValuePair<HeroType, DeckInfo> de = (KeyValuePair<HeroType, DeckInfo>)deckEnum.Current;
			
						if(de.Key != HeroType.jump)
						{
								IEnumerator heroEnum = de.Value.GetHeroesEnumerator();
								int index = 0;
								while(heroEnum.MoveNext ())
								{
										de.Value.SetHero(index++, CharacterType.none);
								}
						
						}
				}	
		

		MyUIHeroListInfoForStore _heroInfoList = MyApplication.Instance.UserInfoManager.GetUserInfo().MyUIHeroListInfoForStore;
		IEnumerator listEnum = _heroInfoList.GetHeroCharacterInfoDicEnumerator();
		while(listEnum.MoveNext())
		{
			KeyValuePair<CharacterType, HeroCharacterInfo> hl = (KeyValuePair<CharacterType, HeroCharacterInfo>)listEnum.Current;
			HeroCharacterInfo _characterInfo = hl.Value;

			// Agent, NickFury and MariaHill are excluded, so only other purchased heroes are
			// written into the deck.
			if(_characterInfo.HeroID != CharacterType.Agent)
			{
				if(_characterInfo.HeroID != CharacterType.NickFury
					&& _characterInfo.HeroID != CharacterType.MariaHill)
				{
					if(_characterInfo.IsPurchased)
					{
						foreach(HeroType _type in _deckInfoDic.Keys)
						{
							Debug.Log("_type!!!! : " + _type);
							
							if(_type == HeroType.jump)
							{
								int HeroIndex = ((int)_type)-1;
								int inDeckChk = 0;
								DeckInfo _deckInfo = null;
								if(_deckInfoDic.TryGetValue(_type, out _deckInfo))
								{
									Debug.Log(" Deck Hid : " + _characterInfo.HeroID);
									// InDeckHeroOne returns -1 when there is no position to use;
									// any other value is the position that SetHero writes the hero
									// to.
									inDeckChk = _deckInfo.InDeckHeroOne(0, _characterInfo.HeroID);
									if(inDeckChk != -1)
									{
										Debug.Log("Set Deck Hid : " + _characterInfo.HeroID);
										_deckInfo.SetHero(inDeckChk, _characterInfo.HeroID);
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	private void OnSelectHero(CharacterType _Type)
	{
		// SendMessage calls OnSelectHero by name on the target object.
		MessageTarget.SendMessage("OnSelectHero", _Type);
	}
}
