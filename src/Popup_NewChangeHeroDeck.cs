/*
 * Runs the deck-editing popup. Awake hides it behind a progress indicator, Start requests the hero
 * list, and UpdateHeroStoreDeckInfo filters the heroes, loads the jump deck into the slot widget
 * and draws one page of ten list units before showing the popup. SelectHero, UnSelectHero and
 * BuyabledHero handle the messages sent by the list and slot widgets, keeping both views in step
 * and setting m_isChangeDeck. CancelBtn, reached by Escape or after a buy, decides whether to
 * prompt, calls the save callback, and persists a changed deck before Close destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Popup_NewChangeHeroDeck_param
{
    public Delegate_PopUp_NewChangeHeroDeckSave Value1_Save = null;
    public Delegate_PopUp_NewChangeHeroDeckBuyAbled Value2_BuyAbled = null;
}

public class Popup_DeckController : MyUIRoot {
    
    [SerializeField]
    Popup_HeroDeckList  m_DeckList = null;

    [SerializeField]
    Popup_HeroDeckSlot  m_DeckSlot = null;

		[SerializeField]
		UIButton m_leftButton;

		[SerializeField]
		UIButton m_rightButton;

		List<PopupDeckInfo> m_popupDeckInfoList = new List<PopupDeckInfo> ();

		/// <summary>
		/// m_index is the current page number counted from 0. pageFirst and pageEnd are the Sort
		/// bounds for that page and start at 0 and 10.
		/// </summary>
		int m_index;
		int m_LastPage;
		int m_FristPageIndex; // 0 1 2 3 ..
		int m_LastPageIndex;

		int pageFirst;
		int pageEnd = 10; // 10 20 30 ..
    /// <summary>
    /// Seconds since the popup opened or since the close prompt was declined; Escape is ignored
    /// until this passes 0.5.
    /// </summary>
    float backDelayTime;

	/// <summary>
	/// Set when any listed hero is purchased; when it is false, CancelBtn closes without saving.
	/// </summary>
	bool isHaveHero;

	public bool m_isChangeDeck;
	private Transform dummyT;

    // 팝업에서 예외처리해줘야할거 콜백
    public Popup_NewChangeHeroDeck_param popup_param;

	/// <summary>
	/// The popup starts hidden with the progress indicator up; UpdateHeroStoreDeckInfo shows it and
	/// ends the progress once the data arrives.
	/// </summary>
	void Awake() {
		OnMyDisable();
		
		PopupManager.Instance.StartProgress();
	}
	
	public void Show (object param) {
        popup_param = param as Popup_NewChangeHeroDeck_param;
		m_isChangeDeck = false;
	
	}
	
		void Start() {
			MyApplication.Instance.SendDMOgameAction("store", "GUI_Tap_Shop_Deck", string.Empty, string.Empty);
			MyApplication.Instance.UserInfoManager.GetHeroListInfo(UpdateHeroStoreDeckInfo, HeroType.none);
		}

		#region UI초기화하는 코드

		void InitPage() {
			m_leftButton.gameObject.SetActive(true);
			m_rightButton.gameObject.SetActive(true);

			// With m_LastPage at 11, m_LastPageIndex is (11-1)/10 = 1, so the page control gets
			// two pages.
			m_LastPage = 11;
			Debug.Log ("m_LastPage : " + m_LastPage);
			m_LastPageIndex = ((m_LastPage-1)/10);
			Debug.Log ("m_LastPageIndex : " + m_LastPageIndex);

			gameObject.GetComponent<GMPageControll>().SetPageControll(m_LastPageIndex+1, m_index);

			dummyT = gameObject.GetComponent<GMPageControll>().porsitionDummy.transform;
			m_leftButton.transform.localPosition = new Vector3(dummyT.localPosition.x -10f, dummyT.localPosition.y, dummyT.localPosition.z);
			m_rightButton.transform.localPosition = new Vector3(m_leftButton.transform.localPosition.x*-1f, m_leftButton.transform.localPosition.y, m_leftButton.transform.localPosition.z);

			if(m_LastPageIndex == 0) {
				m_leftButton.isEnabled = false;
				m_rightButton.isEnabled = false;
			} else if (m_LastPageIndex > 0) {
				m_leftButton.isEnabled = false;
				m_rightButton.isEnabled = true;
			}

		}
		
		void UpdateHeroStoreDeckInfo(MyUIHeroListInfoForLobby heroListInfo)
		{
			isHaveHero = false;
			
			IEnumerator heroEnumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
			while (heroEnumerator.MoveNext()) {
				KeyValuePair<CharacterType, HeroCharacterInfo> hero = (KeyValuePair<CharacterType, HeroCharacterInfo>)heroEnumerator.Current;
				PopupDeckInfo deckInfo = new PopupDeckInfo(MyDeckState.NONE, hero.Value);
				Debug.Log ("deckInfo : " + deckInfo.HeroCharacterInfo.HeroID);
				CharacterData _cd = DataManager.GetCharacterData(deckInfo.HeroCharacterInfo.HeroID);
				
				// Only heroes flagged both LobbyShow and Buyable enter the list, and isHaveHero
				// becomes true if at least one of them is purchased.
				if(_cd.LobbyShow && _cd.Buyable) {					
					if(deckInfo.HeroCharacterInfo.IsPurchased) {
						isHaveHero = true;
					}
					m_popupDeckInfoList.Add(deckInfo);
				}
			}
			
			DeckListInfo heroDeckListInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo;
			IEnumerator deckEnumerator = heroDeckListInfo.GetDeckInfoDicEnumerator();
			while (deckEnumerator.MoveNext()) {
				KeyValuePair<HeroType, DeckInfo> heroDeck = (KeyValuePair<HeroType, DeckInfo>)deckEnumerator.Current;
				// Only the jump deck is loaded into the slot widget. SortListCenterPage reads it
				// back, so it must be loaded first.
				if(heroDeck.Key == HeroType.jump) {
					m_DeckSlot.BuildDeckListInfo(heroDeck.Value);
				}
			}

			SortListCenterPage();

			InitPage();

			OnMyEnable();
			PopupManager.Instance.EndProgress();
		}
		
		void SortListCenterPage()
		{
			IEnumerator slotEnumerator = m_DeckSlot.GetSlotDeckEnumerator();
			while (slotEnumerator.MoveNext()) {
				DeckInfo deck = (DeckInfo)slotEnumerator.Current;
				if(deck.HeroType == HeroType.jump) {
					m_DeckList.ClearHeroListUnits();

					int addCount = 0;
					foreach(var deckInfo in m_popupDeckInfoList) {
					
						CharacterData _cd = DataManager.GetCharacterData(deckInfo.HeroCharacterInfo.HeroID);

						Debug.Log(string.Format("pageFirst : {0}, pageEnd : {1}, cd.Sort : {2}", pageFirst, pageEnd, _cd.Sort));
						// Example: on page 0 (bounds 0 to 10), Sort values 0 through 10 pass. On
						// page 1 (bounds 10 to 20), Sort 10 is skipped by the next check, leaving
						// 11 to 20, so a boundary value appears only on the lower page.
						if(pageFirst <= _cd.Sort && _cd.Sort <= pageEnd) {
							if(_cd.Sort == pageFirst && _cd.Sort > 0) {
								continue;
							}

							// At most ten units are placed, one per parent slot 0 to 9, in the
							// order of m_popupDeckInfoList.
							if(addCount < 10)
							{
								int deck_index = deck.isInDeckHero(deckInfo.HeroCharacterInfo.HeroID);
								if(deck_index != -1) {
									// 덱에 선택되어있다면
									deckInfo.MyDeckState = MyDeckState.SELECTED;
								} else {
									// 해금된 상태
									if(deckInfo.HeroCharacterInfo.IsPurchased) {
										deckInfo.MyDeckState = MyDeckState.UNSELECTED;
									} else {
										// 해금 안된 상태
										deckInfo.MyDeckState = MyDeckState.BUYABLED;
									}
								}
								m_DeckList.AddHeroListUnit(deckInfo.HeroCharacterInfo, addCount, deckInfo.MyDeckState);
								addCount++;
							}
						}
					}

					// 리스트가 10개가 되지못한 경우 none에 해당하는 데이터를 넣어 리스트 개수를 맞추자
					for(int i = addCount; i < 10; i++)
					{
						// Padding units get a new HeroCharacterInfo with HeroID none and NONE
						// state, so the grid always holds ten units.
						HeroCharacterInfo temp_hero = new HeroCharacterInfo();
						temp_hero.HeroID = CharacterType.none;
						m_DeckList.AddHeroListUnit(temp_hero, i, MyDeckState.NONE);
					}
				}
			}
		}
		
		void SetLeftPage() {

			int index = m_index;
			int pFirst = 0;
			int pEnd = 0;

			index--;

			// Example: from m_index 1, index 0 gives pFirst 0 and pEnd 10, which disables the left
			// arrow and enables the right one.
			pFirst = (index) * 10;
			pEnd = pFirst + 10;

			if(pFirst == 0) {
				m_leftButton.isEnabled = false;
				m_rightButton.isEnabled = true;
			}

			if(pEnd <= m_LastPage && pFirst != 0 && pFirst > 0) {
				m_leftButton.isEnabled = true;
				m_rightButton.isEnabled = true;
			}

			m_index--;
			pageFirst = pFirst;
			pageEnd = pEnd;

			SortListCenterPage();

			gameObject.GetComponent<GMPageControll>().SetPageControll(m_LastPageIndex+1, m_index);
		}
		
		void SetRightPage() {

			int index = m_index;
			int pFirst = 0;
			int pEnd = 0;
			
			index++;
			
			// Example with m_LastPage 11: from m_index 0, index 1 gives 10 to 20. The test 20 <=
			// 11 fails, and 20 >= 11 enables the left arrow and disables the right one.
			pFirst = (index) * 10;
			pEnd = pFirst + 10;
			
			if(pEnd <= m_LastPage && pFirst != 0 && pFirst > 0) {
				m_leftButton.isEnabled = true;
				m_rightButton.isEnabled = true;
			}
			
			if(pEnd >= m_LastPage) {
				m_leftButton.isEnabled = true;
				m_rightButton.isEnabled = false;
			}
			
			m_index++;
			pageFirst = pFirst;
			pageEnd = pEnd;

			SortListCenterPage();

			gameObject.GetComponent<GMPageControll>().SetPageControll(m_LastPageIndex+1, m_index);
		}

		#endregion
		
		
		#region 테스트코드
		
		
		void CreateDummyData()
		{
			//피터파커20, 비질란트22 , 로보틱25
			
			CharacterType[] temp_heroes = new CharacterType[] { CharacterType.none, 
				CharacterType.CaptainAmerica, 
				CharacterType.BlackWidow,
				CharacterType.Thor };
			
			DeckInfo deckInfo = new DeckInfo(HeroType.jump, temp_heroes);
			

			m_DeckSlot.BuildDeckListInfo(deckInfo);
			
			
			Dictionary<CharacterType, HeroCharacterInfo> hero_character_info_dic = new Dictionary<CharacterType, HeroCharacterInfo>();
			
			MyUIHeroListInfoForStore mUIHeroListInfoForStore = new MyUIHeroListInfoForStore();
			
			
			Dictionary<int, int> _myDictionary = new Dictionary<int, int>();
			// Test data: character types 20 to 39 are ordered by their Sort value, and 20, 22 and
			// 25 are marked purchased. Unlike UpdateHeroStoreDeckInfo, no LobbyShow or Buyable
			// filter is applied and isHaveHero is left unchanged.
			for (int i = 20; i < 40; i++)
			{
				CharacterData _cd = DataManager.GetCharacterData((CharacterType)i);
				_myDictionary.Add(i, _cd.Sort);
			}
			
			List<KeyValuePair<int, int>> _mList = new List<KeyValuePair<int, int>>(_myDictionary);
			_mList.Sort(delegate(KeyValuePair<int, int> firstPair,  KeyValuePair<int, int> nextPair) 
			            {
				return firstPair.Value.CompareTo(nextPair.Value);
			}
			            );
			
			foreach (var deck in _mList) {
				HeroCharacterInfo tempInfo = new HeroCharacterInfo();
				tempInfo.HeroID = (CharacterType)deck.Key;
				if(deck.Key == 20 || deck.Key == 22 || deck.Key == 25) {
					tempInfo.IsPurchased = true;
				}
				mUIHeroListInfoForStore.AddHeroCharacterInfo(tempInfo);
			}
			
			IEnumerator heroEnumerator = mUIHeroListInfoForStore.GetHeroCharacterInfoDicEnumerator();
			while (heroEnumerator.MoveNext()) {
				KeyValuePair<CharacterType, HeroCharacterInfo> hero = (KeyValuePair<CharacterType, HeroCharacterInfo>)heroEnumerator.Current;
				PopupDeckInfo temp_info = new PopupDeckInfo(MyDeckState.NONE, hero.Value);
				m_popupDeckInfoList.Add(temp_info);
			}
			
			
			SortListCenterPage();
			InitPage();
			
			OnMyEnable();
			PopupManager.Instance.EndProgress();
			
		}
		#endregion
		
		
		
		
		
		
		
		/// <summary>
		/// Every close path ends here. It ends the progress indicator, calls the manager's
		/// ShowPopupNext and PopUpDestroyCount, then destroys this popup.
		/// </summary>
		public void Close() {
			PopupManager.Instance.EndProgress();
			PopupManager.Instance.ShowPopupNext();
			PopupManager.Instance.PopUpDestroyCount();
			Destroy(gameObject);
		}
		
		// 뒤로가기 버튼 누를시 닫힘
		void Update(){
			backDelayTime += Time.deltaTime;
			if(Input.GetKeyDown(KeyCode.Escape)){
				if(backDelayTime > 0.5f) {
					// Escape acts only after 0.5 seconds, and only while the manager reports this
					// popup as the current one.
					if(PopupManager.Instance.GetCurrentPopup() == this.gameObject) {
						CancelBtn();
					}
				}
			}
		}
		
		// 덱리스트에서 선택해제
		void UnSelectHero(CharacterType _CurrentHeroType) {
			// The list is updated first; SetSelectHero then toggles the hero, so it removes the
			// hero from the slots only when the deck already holds it.
			m_DeckList.DisableCheck(_CurrentHeroType);
			m_DeckSlot.SetSelectHero(_CurrentHeroType);

			m_isChangeDeck = true;
		}
		
		// 덱리스트에서 선택
		void SelectHero(CharacterType _CurrentHeroType) {
			// CheckDeckSloat passes when any slot is none or already holds this hero. Otherwise an
			// OK popup with string 9098 is shown and nothing changes.
			if(m_DeckSlot.CheckDeckSloat(_CurrentHeroType)) {
				m_DeckList.EnableCheck(_CurrentHeroType);
				m_DeckSlot.SetSelectHero(_CurrentHeroType);

				m_isChangeDeck = true;
			}
			else {
				Popup_OK_param param = new Popup_OK_param();
				param._contents = DataManager.GetStringMapData(9098).Data;
				PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK, param);
				PopupManager.Instance.ShowPopup(popupInfo);

			}
		}

	void BuyabledHero(CharacterType _CurrentHeroType) {
		Debug.Log("BuyabledHero");
		if(popup_param != null && popup_param.Value2_BuyAbled != null) {
			popup_param.Value2_BuyAbled(_CurrentHeroType);
		}
		// After the buy callback, the popup runs the normal close path, which may still prompt or
		// save.
		CancelBtn();
	}

		// 취소 버튼을 누를 시 닫힘
		void CancelBtn() {
		int unSelectDeckNum = m_DeckList.IsUnSelectedDeckList();
		int deskSloatNum = m_DeckSlot.IsEmptyDeckSloat();

		// With no purchased hero, the popup closes at once and skips both the save callback and
		// persisting.
		if(!isHaveHero) {
			Close();
			return;
		}

		// Example: two UNSELECTED units on the current page and one empty slot bring up the
		// OK/Cancel prompt; OK runs ForceClose and Cancel runs OnCancelPopupCancled. Only units on
		// the page being shown are counted.
		if(unSelectDeckNum > 0 && deskSloatNum > 0) {
			Popup_OK_Cancel_param ok_param = new Popup_OK_Cancel_param();
			ok_param._contents = DataManager.GetStringMapData(9097).Data;
			ok_param.Value1_del = ForceClose;
			ok_param.Value2_del = OnCancelPopupCancled;
			PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK_CANCEL, ok_param);
			PopupManager.Instance.ShowPopup(popupInfo);
		} else {
			if(popup_param != null && popup_param.Value1_Save != null) {
				popup_param.Value1_Save();
			}



			if(m_isChangeDeck) {
				PopupManager.Instance.StartProgress();
				// Success and failure both continue to Close, which ends the progress started just
				// above.
				MyApplication.Instance.UserInfoManager.SetHeroDeckListInfo(Close, CloseFailed);
			} else {
				Close();
			}
		}

	}

	void OnCancelPopupCancled()
	{
		// Resetting the timer makes Escape wait another 0.5 seconds, and this popup becomes the
		// manager's current popup again after the prompt.
		backDelayTime = 0;
		PopupManager.Instance.SetCurrentPopup(this.gameObject);
	}

	/// <summary>
	/// Follows the same save-and-persist path as the else branch of CancelBtn; it is reached when
	/// the prompt is confirmed.
	/// </summary>
	void ForceClose() {
		if(popup_param != null && popup_param.Value1_Save != null) {
			popup_param.Value1_Save();
		}

		if(m_isChangeDeck) {
			PopupManager.Instance.StartProgress();
			MyApplication.Instance.UserInfoManager.SetHeroDeckListInfo(Close, CloseFailed);
		} else {
			Close();
		}
	}
	
	void CloseFailed() {
		Debug.Log("CloseFailed");
		Close();
	}
}
