/*
 * Drives the pre-game ready lobby: it shows the current hero's missions and owned items, lets the
 * player buy stat upgrades and items, and starts a run. A start tap chains three server requests
 * (start info, item count refresh, shield refresh) through success callbacks before the Loading
 * scene is loaded; a failure at any step re-enables the start collider and shows the network
 * error. A purchase copies the goods details into fields, sends the buy request, reports analytics
 * from those fields, then refreshes item counts and user info before the buy buttons come back.
 * Before a run, the lobby writes decks, item flags, stat levels, a relay deck padded with trial
 * heroes and per-hero gatcha data into the shared InfoManager, where later steps read them back by
 * string keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyUIReadyLobby : MyUIRoot
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
	/// after it is destroyed.
	/// </summary>
	private static MyUIReadyLobby _instance = null;

	[SerializeField]
	private MyUIReadyLobbyItemList _uiItemList;

	[SerializeField]
	private MyUIReadyLobbyStatList _uiStatList;

	[SerializeField]
	private MyUIReadyLobbySelectedItemInfo _uiSelectedItemInfo;

	[SerializeField]
	private MyUIReadyLobbySelectedStatInfo _uiSelectedStatInfo;

	[SerializeField]
	private MyUIReadyLobbyHeroMissionInfo _uiHeroMissionInfo;

	[SerializeField]
	private BoxCollider _StartCollier;

	/// <summary>
	/// Cached user info; it is read by SetCurrentHero and refreshed in UpdateReadyLobbyInfo after
	/// server calls change the user's data.
	/// </summary>
	private UserInfo userInfo;
	/// <summary>
	/// Hero whose missions are shown. Assign through CurrentCharacterType so the mission and item
	/// panels refresh with it.
	/// </summary>
	private CharacterType _CharacterType = CharacterType.WinterSoldier;
	[SerializeField]
	private int GoodsIndex;

	[SerializeField]
	private ProgressBar _ProgressBar;

	/// <summary>
	/// Reused buffer for the comma-separated power-up id list; it is cleared at the start of each
	/// build, so it never carries ids over from an earlier start.
	/// </summary>
	private StringBuilder powerUpKitStr = new StringBuilder();
	public GameObject EnergyToken;
	//===========================================
	
	public static MyUIReadyLobby Instance { get { return _instance; } }

	/// <summary>
	/// The next five fields hold the pending purchase between the buy tap and the server's success
	/// callback. OnBtnBuyGoodsItemOfNetwork reads them for analytics, so they must be set before
	/// PlayOnNetwork runs.
	/// </summary>
	private int buyItemGoodsIndex = 0;
	private int buyItemPriceCoin = 0;
	private int buyItemAccount = 0;
	private string buyItemType;
	private bool buyActionFlag = false;
	/// <summary>
	/// Reused buffer for building the analytics purchase label.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();
	/// <summary>
	/// Set to true when a purchase request is sent.
	/// </summary>
	public bool BuyActionFlag
	{
		get { return buyActionFlag; }
		set { buyActionFlag = value;}
	}

	/// <summary>
	/// Setting this also calls SetCurrentHero, so assigning a hero immediately reloads its missions
	/// and item units.
	/// </summary>
	public CharacterType CurrentCharacterType{ 
		get{
			return this._CharacterType;
		}
		
		set{
			_CharacterType = value;
			SetCurrentHero();
		}
	}

	//===========================================
	protected override void OnMyDisable()
	{
		// Resets the main lobby's rank list camera when this screen is turned off; this assumes
		// MyUIMainLobby.Instance already exists.
		base.OnMyDisable();
		
		MyUIMainLobby.Instance.InitRankListCameraPosition();
	}

	//===========================================
	protected override void OnMyEnable()
	{
		base.OnMyEnable();

		// Checked on every enable, so the event recharge popup can appear each time the player
		// returns here if the date check allows it.
		CheckPopUpEventRechargeUpdate();
	}

	//===========================================
	private void Awake()
	{
		// Hides the energy token when the network manager reports that energy is disabled.
		if(!MyApplication.Instance.NetworkManager.IsEnergyEnabled())
		{
			EnergyToken.SetActive(false);
		}

		// 초기화
		_instance = this;
		
		// Starts with no item selected and the stat panel showing Keep_activity, so the item and
		// stat info panels are not both active at first.
		_uiItemList.DisableCursor();
		_uiSelectedItemInfo.Disable();
		
		_uiSelectedStatInfo.SetInfo(CharacterStatType.Keep_activity);

		//상태바 초기화
		MyUICommon.Instance.SetStatusBarShieldPoint();
		// Fetched in Awake because Unity runs Awake before Start, and Start's SetCurrentHero reads
		// userInfo.
		userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
	}

	//===========================================
	private void Start()
	{
		// Fills the missions and item units for the default hero before the stat cursor is set.
		SetCurrentHero();

		_uiStatList.InitCursor();

		MyUICommon.Instance.SetStatusBarCashInfo();
		//===========================================
		CreateInfoHeroRelay();
	}

	//===========================================
	private void OnDestroy()
	{
		_instance = null;
	}


	/// <summary>
	/// Queues the event recharge popup only when the local-data check does not return true and the
	/// event date check passes.
	/// </summary>
	private void CheckPopUpEventRechargeUpdate()
	{
		if (MyApplication.Instance.UserInfoManager.GetGameEventInfo().Is_Show_EventRecharge_From_LocalData() == true)
		{
			Debug.Log ("CheckPopUpEventRechargeUpdate : Is_Show_EventRecharge_From_LocalData : false");
			return;
		}

		if ( MyApplication.Instance.UserInfoManager.GetGameEventInfo().Is_Show_EventRecharge_From_LocalData() == true )
		{
			Debug.Log ("CheckPopUpEventRechargeUpdate : Is_Show_EventRecharge_From_LocalData : false");
			return;
		}
		// The popup is shown only when the event date check passes. The term's end date is saved
		// before the popup is queued, so it is shown at most once per term.
		if ( MyApplication.Instance.UserInfoManager.GetGameEventInfo().CheckDate_eventrecharge() == false )
		{
			Debug.Log ("CheckPopUpEventRechargeUpdate : CheckDate_eventrecharge : false");
			return;
		}

		// 오늘 날짜 저장
		MyApplication.Instance.UserInfoManager.GetGameEventInfo().Save_EventRechargeShow();
		// 팝업 만들기

		Popup_Event_EventRecharge_param param_EVENTRECHARGE				= new Popup_Event_EventRecharge_param();

		PopupInfo pInfo_EVENTRECHARGE					= new PopupInfo(POPUPTYPE.EVENT_RECHARGE, param_EVENTRECHARGE);
		
		// The popup is added to the queue first, then ShowPopupNext displays the head of the
		// queue.
		PopupManager.Instance.Add(pInfo_EVENTRECHARGE);

		PopupManager.Instance.ShowPopupNext();
	}

	//===========================================
	private void Update()
	{
		// Polled every frame; when a bonus cash amount is pending, a localized OK popup is queued
		// and the amount is reset to 0, so each bonus shows only one popup.
		if(MyApplication.Instance.UserInfoManager.gameBonusCash > 0)
		{
			Popup_OK_param okParam = new Popup_OK_param();
			okParam._contents = Localization.Localize("CRYSTAL_BONUS1_DESCRIPTION");
			okParam.UpdateTransform_param = 0;
			// 팝업 info 생성
			PopupInfo pInfo3 = new PopupInfo(POPUPTYPE.OK, okParam );
			PopupManager.Instance.Add(pInfo3);
			PopupManager.Instance.ShowPopupNext();

			MyApplication.Instance.UserInfoManager.gameBonusCash = 0;
		}
	}

	/// <summary>
	/// Picks the recommended hero, then branches on whether the user has bought every hero.
	/// </summary>
	private void SetInfoMission()
	{
		CharacterType _RecommendedCharacterType = CharacterType.none;
		_RecommendedCharacterType = GetRecommendedHero();
		bool allBuyHero = false;
		allBuyHero = MyApplication.Instance.UserInfoManager.IsPurchasedBuyAllHeros();

		// 히어로 또는 미션을 보일지 선택하는 함수중 하나입니다  

		Debug.Log("allBuyHero : " + allBuyHero);
		Debug.Log ("_RecommendedCharacterType : " + _RecommendedCharacterType);
		if (allBuyHero)
		{
			ShowInfo(_RecommendedCharacterType);
		}
		else
		{
			ShowMission(_RecommendedCharacterType);
		}
	}

	private void ShowMission(CharacterType _Type)
	{
	}

	private void ShowInfo(CharacterType _Type)
	{
	}


	/// <summary>
	/// deck Relay에서 추천 슬롯을 만들기 위해서 만듭니다. 
	/// </summary>
	/// <returns>The recommended hero.</returns>
	private CharacterType GetRecommendedHero()
	{
		CharacterType _RecommendedCharacterType = CharacterType.none;

		// BuyHeroList collects buyable heroes the player does not own; Soldout collects buyable
		// heroes the player already owns.
		Dictionary<CharacterType, HeroCharacterInfo>	BuyHeroList	= new Dictionary<CharacterType, HeroCharacterInfo>();
		Dictionary<CharacterType, HeroCharacterInfo>	Soldout 		= new Dictionary<CharacterType, HeroCharacterInfo>();

		MyUIHeroListInfoForReadyLobby myHero = MyApplication.Instance.UserInfoManager.GetmyBuyHero ();
		MyUIHeroListInfoForStore myBuyable = MyApplication.Instance.UserInfoManager.GetmyBuyable ();

		IEnumerator _EtheroInfos = myBuyable.GetHeroCharacterInfoDicEnumerator ();

		while (_EtheroInfos.MoveNext ())
		{
			KeyValuePair <CharacterType, HeroCharacterInfo> iter = (KeyValuePair <CharacterType, HeroCharacterInfo>)_EtheroInfos.Current;
			
			HeroCharacterInfo value = iter.Value;

			// Agent, NickFury and MariaHill are skipped here and in the inner loop, so they are
			// never recommended.
			if (value.HeroID == CharacterType.Agent || value.HeroID == CharacterType.NickFury ||
				value.HeroID == CharacterType.MariaHill)
			{
				continue;
			}

			CharacterData _Etchara= DataManager.GetCharacterData(value.HeroID);

			// Heroes whose character data is not Buyable are left out of both lists.
			if (_Etchara.Buyable == false)
			{
				continue;
			}

			BuyHeroList.Add(value.HeroID, value);

			// The owned-hero list is walked again for each store hero, and any owned hero found in
			// BuyHeroList moves to Soldout. For example, if the store has A, B and C and the
			// player owns B, BuyHeroList ends as {A, C} and Soldout as {B}.
			IEnumerator _EtheroInfo = myHero.GetHeroCharacterInfoDicEnumerator ();
			while (_EtheroInfo.MoveNext ())
			{
				KeyValuePair <CharacterType, HeroCharacterInfo> iter2 = (KeyValuePair <CharacterType, HeroCharacterInfo>)_EtheroInfo.Current;
				
				HeroCharacterInfo value2 = iter2.Value;

				if (value2.HeroID == CharacterType.Agent || value2.HeroID == CharacterType.NickFury ||
					value2.HeroID == CharacterType.MariaHill)
				{
					continue;
				}

				
				
				CharacterData _chara = DataManager.GetCharacterData(value2.HeroID);


				StringMapData _CharaName = DataManager.GetStringMapData (_chara.Name_StringMapID);
				

				if (_chara.Buyable == false)
				{
					continue;
				}
				
				HeroCharacterInfo _TempHero = null;
				if (BuyHeroList.TryGetValue(value2.HeroID, out _TempHero))
				{
					BuyHeroList.Remove(value2.HeroID);
					Soldout.Add(value2.HeroID, _TempHero);
				}
			}
		}	
		
		
		// Keeps the key with the highest score from UserInfoManager. Because the running best
		// starts at 0 and uses <=, a hero scoring exactly 0 can still be chosen.
		float _PlayerRequest = 0.0f;
		
		foreach (CharacterType _key in BuyHeroList.Keys)
		{
			float _PlusRequest = MyApplication.Instance.UserInfoManager.GetRecommendedHero(_key);
			if(_PlayerRequest <= _PlusRequest)
			{
				_PlayerRequest = _PlusRequest;
				_RecommendedCharacterType = _key;
			}
		}
		
		// When every buyable hero is owned, a random owned hero is chosen. Random.Range(0, n)
		// excludes n, so with 3 owned heroes the index is 0, 1 or 2; with none owned the loop
		// finds nothing and the result stays none.
		if(BuyHeroList.Count == 0)

		{
			int CurCount = 0;
			
			int _ceneyRandom = UnityEngine.Random.Range(0,Soldout.Count);
			IEnumerator _EtMom2 = (IEnumerator)Soldout.GetEnumerator();
			while (_EtMom2.MoveNext ())
			{
				if(_ceneyRandom == CurCount)
				{
					KeyValuePair <CharacterType, HeroCharacterInfo> iter2 = (KeyValuePair <CharacterType, HeroCharacterInfo>)_EtMom2.Current;
					
					HeroCharacterInfo value2 = iter2.Value;
					
					_RecommendedCharacterType = value2.HeroID;

					break;
				}
				CurCount++;
			}
		}

		BuyHeroList.Clear ();
		BuyHeroList = null;
		Soldout.Clear ();
		Soldout = null;

		return _RecommendedCharacterType;
	}
	
	
	/// <summary>
	/// Shows missions for the current hero and pushes every entry of the user's item list into the
	/// item list UI, one unit per item.
	/// </summary>
	public void SetCurrentHero()
	{
		_uiHeroMissionInfo.SetMissions(_CharacterType);

		IEnumerator iter = userInfo.ItemListInfo.GetItemInfoDicEnumerator();

		while(iter.MoveNext())
		{
			KeyValuePair<ItemType, ItemInfo> pair = (KeyValuePair<ItemType, ItemInfo>)iter.Current;
			_uiItemList.UpdateItemUnit(pair.Value);
		}
	}
	
	/// <summary>
	/// Item and stat selections are mutually exclusive: selecting an item turns off the stat cursor
	/// and the stat info panel before the item's details are filled in.
	/// </summary>
	private void OnBtnSelectItemListUnit(MyUIReadyLobbyItemListUnit uiUnit)
	{
		// 1. having item info
		_uiSelectedItemInfo.Enable();
		
		
		// 2. not having stat info
		_uiStatList.DisableCursor();
		_uiSelectedStatInfo.Disable();

		_uiSelectedItemInfo.SetInfo(uiUnit.ItemType);
	}
	
	/// <summary>
	/// Mirror of the item selection: it turns off the item cursor and item panel, then shows the
	/// chosen stat.
	/// </summary>
	private void OnBtnSelectStatListUnit(MyUIReadyLobbyStatListUnit uiUnit)
	{
		// 1. having stat info
		_uiSelectedStatInfo.Enable();
		
		// 2. not having item info
		_uiItemList.DisableCursor();
		_uiSelectedItemInfo.Disable();
		
		_uiSelectedStatInfo.SetInfo(uiUnit.CharacterStatType);
	}

	/// <summary>
	/// Start flow: GetStartInGameInfo succeeds into GetRefreshItemCount, which succeeds into
	/// GetRefreshShieldReflashInfo, which succeeds into StartInGame; every step fails into
	/// StartInGameFailed.
	/// </summary>
	private void OnBtnStartGame(GameObject btnObj)
	{
		_ProgressBar.StartProgress();
		//============================================
		MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_Ready", string.Empty, string.Empty);

		//============================================
		string _TS = "OnBtnStartGame";
		LogManager.Log(LogLevel.temp, _TS);
		// The start collider stays disabled until StartInGame or StartInGameFailed re-enables it,
		// which blocks repeated start taps while requests are in flight.
		_StartCollier.enabled = false;
		
		// 서버에 게임 시작 보고

		MyApplication.Instance.InfoManager.SetInfo("StartCharacterType", (CharacterType)MyApplication.Instance.UserInfoManager.GetUserInfo().CurrentAgent);

		// Order matters here. CreateInfoHeroRelay runs after the deck data is written and
		// overwrites the jump deck entry with the relay version. CreateInfoGatchaData then reads
		// the "Deck_Relay" entry that CreateInfoHeroRelay has just rebuilt.
		CreateInfoManagerDataOfDeck();
		// The returned id list, for example "3,7", is sent with the start request.
		string powerUpID = CreateInfoManagerDataOfItemCount();

		CreateInfoManagerDataOfShieldStat();
		CreateInfoHeroRelay();
		Debug.Log("****************************  CreateInfoGatchaData ");
		CreateInfoGatchaData();
		//+++++++++++++ 블럭길이 속도 계산 여부 플래그 입니다.
		MyApplication.Instance.InfoManager.SetInfo("displayframe", MyApplication.Instance.UserInfoManager.GetUserInfo().DisplayFrame);
		//+++++++++++++ 블럭길이 속도 계산 여부 플래그 입니다.
		MyApplication.Instance.UserInfoManager.GetStartInGameInfo(powerUpID, new DefaultDelegate(GetRefreshItemCount), new DefaultFailedDelegate(StartInGameFailed));
	}

	//===========================================
	private void GetRefreshItemCount()
	{
		// 파워업 패킷 초기화 요청
		MyApplication.Instance.UserInfoManager.GetRefreshItemCountInfo(new DefaultDelegate(GetRefreshShieldReflashInfo), new DefaultFailedDelegate(StartInGameFailed));
	}
	
	//===========================================
	private void GetRefreshShieldReflashInfo()
	{
		// 쉴드 강화 사용 초기화 요청
		MyApplication.Instance.UserInfoManager.GetMyShieldReflashInfo(new DefaultDelegate(StartInGame), new DefaultFailedDelegate(StartInGameFailed));
	}
	//===========================================
	private void StartInGame()
	{
		// Reached only after all three server steps succeed; it restores the start button and
		// refreshes the lobby before the scene changes.
		_StartCollier.enabled = true;
		
		UpdateReadyLobbyInfo();
		
		// count game play count
		SaveManager.AddGamePlayCount();
		
		// Logging Start Game;
		TaldaTix.itemInfo eventInfo = new TaldaTix.itemInfo("Energy", // currency 종류 
		                                                            "-1"); // delta
		
		// Reports one energy spent on game start, matching the "-1" delta in eventInfo.
		MyApplication.Instance.SendDMOinAppCurrencyAction("Energy", // currency 종류 
		                                                  1, // 재화를 사용한 가치 
		                                                  "GUI_Tap_GameStart", // 구매처 
		                                                  eventInfo, // 구매시 데이터 
		                                                  "consumable", // 상품 타입. 
		                                                  0); // 실제 구매가 일어나는 재화의 들어있는 충전된개수.



		// 인게임 씬 로드
		MyApplication.Instance.LoadLevel(SceneName.Loading);



		
		// Runs after LoadLevel is requested.
		_ProgressBar.StopProgress();
	}
	
	/// <summary>
	/// Shared failure handler for the three start steps: it restores the start button, shows the
	/// NetworkManager's current error code and stops the progress bar.
	/// </summary>
	private void StartInGameFailed()
	{
		_StartCollier.enabled = true;
		MyApplication.Instance.NetworkManager.PopupError(MyApplication.Instance.NetworkManager.ErrorCode);
		_ProgressBar.StopProgress();
	}

	private void OnBtnHeroStore(GameObject btnObj)
	{
		MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_HeroShop", string.Empty, string.Empty);
		string _TS = "OnBtnHeroStore";
		LogManager.Log(LogLevel.temp, _TS);

		// Hands the current hero to the store, stops the shield point timer, and records the
		// active root name in InfoManager before the store root is shown.
		MyUIHeroStore.Instance.SelectCurrentHero(CurrentCharacterType);
		MyApplication.Instance.StopStatusBarShieldPointTime();
		MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIHeroStore");
		MyUICommon.Instance.ShowUIRoot(MyUIHeroStore.Instance);

	}
	
	/// <summary>
	/// Copies the stat panel's goods index, price and amount into fields, because the success
	/// callback takes no arguments and reads them from there.
	/// </summary>
	private void OnBtnBuySelectedStat( MyUIReadyLobbySelectedStatInfo unit)
	{

		string _TS = "OnBtnBuySelectedStat";
		LogManager.Log(LogLevel.temp, _TS);
		buyItemGoodsIndex = unit.GOODSINDEX;
		buyItemPriceCoin = unit.PRICECOIN;
		buyItemAccount = unit.INTEMACCOUNT;
		buyItemType = unit.CharacterStatType.ToString();
		
		// The item purchase below follows the same path and differs only in taking its type name
		// from ItemType.
		PlayOnNetwork(buyItemGoodsIndex);
		
	}
	private void OnBtnBuySelectedItem( MyUIReadyLobbySelectedItemInfo unit)
	{

		string _TS = "OnBtnBuySelectedItem";
		LogManager.Log(LogLevel.temp, _TS);
		buyItemGoodsIndex = unit.GOODSINDEX;
		buyItemPriceCoin = unit.PRICECOIN;
		buyItemAccount = unit.INTEMACCOUNT;
		buyItemType = unit.ItemType.ToString();
		
		PlayOnNetwork(buyItemGoodsIndex);
	}
	
	private void OnBtnBack()
	{
		MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_Main", string.Empty, string.Empty);
		string _TS = "OnBtnBack";
		LogManager.Log(LogLevel.temp, _TS);

		// Records the active root name in InfoManager before switching back to the main lobby.
		MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIMainLobby");
		MyUICommon.Instance.ShowUIRoot(MyUIMainLobby.Instance);
	}
	
	private void OnBtnChangeShieldCharacter(GameObject btnObj)
	{
		MyUIMainLobbyShieldCharacter.Instance.ChangeSieldCharacter();

		string _TS = "OnBtnChangeShieldCharacter";
		LogManager.Log(LogLevel.temp, _TS);
	}
	
	/// <summary>
	/// Both buy buttons are disabled until UpdateReadyLobbyInfo or FailReturn enables them again,
	/// which blocks a second purchase while this one is pending.
	/// </summary>
	private void PlayOnNetwork(int goodsIndex)
	{

		_ProgressBar.StartProgress();
		
		_uiSelectedStatInfo.BuyButtonDisable();
		_uiSelectedItemInfo.BuyButtonDisable();

		BuyActionFlag = true;

		MyApplication.Instance.NetworkManager.Net_BuyGoods(goodsIndex, 0,
		                                                   new DelDataReceiveComplete(OnBtnBuyGoodsItemOfNetwork),
		                                                   new DelDataReceiveFail (FailReturn));
	}

	/// <summary>
	/// Purchase success: the price is negated for analytics (a price of 300 is reported as -300).
	/// The label is built as "GUI_Tap_Ready_" + type + "_Purchase", for example
	/// "GUI_Tap_Ready_Keep_activity_Purchase" for a stat.
	/// </summary>
	private void OnBtnBuyGoodsItemOfNetwork()
	{	
		_ProgressBar.StopProgress();
		
		//=====================================
		float BuyItemGold = (float)buyItemPriceCoin * -1;
		//=====================================
		_sb.Remove (0, _sb.Length);
		_sb.Append ("GUI_Tap_Ready_");
		_sb.Append (buyItemType);
		_sb.Append ("_Purchase");
		string ttc = _sb.ToString ();
		//=====================================
		TaldaTix.itemInfo kEventData = new TaldaTix.itemInfo(buyItemGoodsIndex.ToString(), buyItemAccount.ToString());
		MyApplication.Instance.SendDMOinAppCurrencyAction("gold", // currency 종류 
		                                                  BuyItemGold, //재화를 사용한 가치 
		                                                  ttc, // 구매처 
		                                                  kEventData, //구매시 등록되는 재화 사용시 사용되는 재화 종류	 
		                                                  "consumable", // 상품 타입. 
		                                                  0); // 실제 구매가 일어나는 재화의 들어있는 충전된개수.
		// The second report adds the user's current GameMoney as the accumulated amount.
		var userinfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		int accumulgold = userinfo.GameMoney;
		TaldaTix.itemInfo eventInfo = new TaldaTix.itemInfo(buyItemType, "1");
		MyApplication.Instance.SendDMOCurrencyAction("gold", BuyItemGold, "enhancement", eventInfo, "consumable", accumulgold);
		
		//=====================================


		MyUICommon.Instance.SetStatusBarCashInfo();

		// Refreshes item counts, then user info through GetItemCountOfNetworkSuccess;
		// UpdateReadyLobbyInfo runs only after both succeed.
		MyApplication.Instance.NetworkManager.Net_ItemCount(new DelDataReceiveComplete(GetItemCountOfNetworkSuccess), new DelDataReceiveFail(FailReturn));
	}
	
	private void GetItemCountOfNetworkSuccess()
	{
		MyApplication.Instance.UserInfoManager.GetRefreshGameUserInfo (new DefaultDelegate(UpdateReadyLobbyInfo), new DefaultFailedDelegate(FailReturn));
	}

	/// <summary>
	/// Rebuilds the lobby from fresh user info and re-enables the buy buttons. The stat panel is
	/// then pointed at whichever stat unit the stat list cursor currently holds.
	/// </summary>
	public void UpdateReadyLobbyInfo()
	{
		_uiStatList.ReSetStat ();
		userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		SetCurrentHero();

		_uiSelectedStatInfo.BuyButtonEnable();
		_uiSelectedItemInfo.BuyButtonEnable();
		_uiSelectedStatInfo.SetInfo(_uiStatList.GetCurrentStatUnitInfo().CharacterStatType);
	}

	private void OnBtnBuySelectedItemOfNetwork()
	{
		// Requests the selected item's info and updates that single unit through the
		// UpdateItemUnit callback.
		MyApplication.Instance.UserInfoManager.GetItemInfo (new DelegateItemInfo(UpdateItemUnit), _uiItemList.GetSelectedUnit().ItemType);
	}
	
	
	 
	private void UpdateItemUnit(ItemInfo itemInfo)
	{
			 _uiItemList.UpdateItemUnit (itemInfo);
	}
	
	/// <summary>
	/// Failure handler for the purchase chain: it stops the progress bar, re-enables both buy
	/// buttons and queues an OK popup whose text comes from the string map.
	/// </summary>
	private void FailReturn()
	{
		_ProgressBar.StopProgress();

		_uiSelectedStatInfo.BuyButtonEnable();
		_uiSelectedItemInfo.BuyButtonEnable();
		Popup_OK_param okParam = new Popup_OK_param();
		StringMapData data = DataManager.GetStringMapData(5957);
		
		okParam._contents = data.Data;
		okParam.UpdateTransform_param = 0;
		// 팝업 info 생성
		PopupInfo pInfo = new PopupInfo(POPUPTYPE.OK, okParam );
		PopupManager.Instance.Add(pInfo);
		
		PopupManager.Instance.ShowPopupNext();
	}

	/// <summary>
	/// Writes one DeckInfo per deck into InfoManager under "Deck_" plus the deck key's enum name.
	/// Slot values that are 0 or negative become CharacterType.none.
	/// </summary>
	private void CreateInfoManagerDataOfDeck()
	{
		IEnumerator iter = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo.GetDeckInfoDicEnumerator();
		while(iter.MoveNext())
		{
			KeyValuePair<HeroType, DeckInfo> pair = (KeyValuePair<HeroType, DeckInfo>)iter.Current;

			IEnumerator iterOfDeck = pair.Value.GetHeroesEnumerator();
			// Slots are filled in the order the deck enumerator returns them; the array has
			// Common.DeckSlotNumber entries.
			CharacterType[] deck = new CharacterType[Common.DeckSlotNumber];
			int deck_idx = 0;

			while(iterOfDeck.MoveNext())
			{
				CharacterType heroType = CharacterType.none;
				if((int)iterOfDeck.Current > 0)
				{
					heroType = (CharacterType)(int)iterOfDeck.Current;
				}
				deck[deck_idx++] = heroType;
			}
			DeckInfo _deckInfo = new DeckInfo(pair.Key, deck);
			MyApplication.Instance.InfoManager.SetInfo("Deck_" + pair.Key, _deckInfo);
		}
	}
	
	/// <summary>
	/// Writes a true or false flag per item type under the type's name and returns the ids of items
	/// with a positive amount. For example, ids 3 and 7 build "3,7," and the trailing comma is
	/// trimmed to "3,7"; with no items the result is an empty string.
	/// </summary>
	private string CreateInfoManagerDataOfItemCount()
	{
		powerUpKitStr.Remove(0, powerUpKitStr.Length);
		ItemListInfo itemListInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().ItemListInfo;
		IEnumerator iter = itemListInfo.GetItemInfoDicEnumerator();
		while(iter.MoveNext())
		{
			KeyValuePair<ItemType, ItemInfo> pair = (KeyValuePair<ItemType, ItemInfo>)iter.Current;
			if(pair.Value.Amount > 0)
			{
				MyApplication.Instance.InfoManager.SetInfo(pair.Value.ItemType.ToString(), true);
				powerUpKitStr.Append((int)pair.Value.ItemType);
				powerUpKitStr.Append(",");
			}
			else
			{
				// 아이템의 수량이 없으면 정보를 셋팅하는 구문 을 넣어줍니다.
				MyApplication.Instance.InfoManager.SetInfo(pair.Value.ItemType.ToString(), false);
			}
		}
		
		if(powerUpKitStr.Length > 0)
		{
			powerUpKitStr.Remove(powerUpKitStr.Length-1, 1);
		}
		
		return powerUpKitStr.ToString();
	}
	
	/// <summary>
	/// Stores the three stat upgrade levels under their CharacterStatType names so later steps can
	/// read them by key.
	/// </summary>
	private void CreateInfoManagerDataOfShieldStat()
	{
		MyApplication.Instance.InfoManager.SetInfo(CharacterStatType.Gain_crystal.ToString(), MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel);
		MyApplication.Instance.InfoManager.SetInfo(CharacterStatType.Keep_activity.ToString(), MyApplication.Instance.UserInfoManager.GetUserInfo().PlayTimeLevel);
		MyApplication.Instance.InfoManager.SetInfo(CharacterStatType.Keep_item.ToString(), MyApplication.Instance.UserInfoManager.GetUserInfo().ItemTimeLevel);
	}
	
	/// <summary>
	/// For each store hero except Agent, NickFury and MariaHill, basic data is written first under
	/// the hero id plus "_Gatcha". It is then overwritten with full gatcha data when the hero is a
	/// non-trial unit in the relay deck, so trial and absent heroes keep only the purchase and
	/// trial values.
	/// </summary>
	private void CreateInfoGatchaData()
	{
		MyUIHeroListInfoForStore myHero = MyApplication.Instance.UserInfoManager.GetUserInfo().MyUIHeroListInfoForStore;
		
		IEnumerator iter = myHero.GetHeroCharacterInfoDicEnumerator ();
		while (iter.MoveNext())
		{
			KeyValuePair <CharacterType, HeroCharacterInfo> iter2 = (KeyValuePair <CharacterType, HeroCharacterInfo>)iter.Current;
			
			HeroCharacterInfo info = iter2.Value;

			if (info.HeroID == CharacterType.Agent || info.HeroID == CharacterType.NickFury ||
				info.HeroID == CharacterType.MariaHill)
			{
				continue;
			}

			
			Debug.Log ("Clean! : " + info.HeroID);
			ParserOfGatchaInfoClean (info);
			
			// Relies on "Deck_Relay" having been written by CreateInfoHeroRelay.
			RelayDeck TDeck = (RelayDeck)MyApplication.Instance.InfoManager.GetInfo("Deck_Relay");
			foreach (RelayDeckUnit Tunit in TDeck.unit)
			{

				if ((CharacterType)info.HeroID == Tunit._characterType)
				{
					if (!Tunit._isTrial)
					{
						Debug.Log (string.Format("(CharacterType)info.HeroID{0},   CharacterType : {1} , isTrial : {2} ",
						                         info.HeroID, Tunit._characterType, Tunit._isTrial));
						Debug.Log ("///*************************************** "+ Tunit._characterType);
						ParserOfGatchaInfo (info);
					}
				} 
			}
			
		}
	}
	
	/// <summary>
	/// gatcha 의 데이터를 게임 에 적용하기 위해서 사전에 미리 파서를 진행 합니다. 
	/// </summary>
	/// <param name="_info">Info.</param>
	private void ParserOfGatchaInfo(HeroCharacterInfo _info)
	{
		// Copies the price level as a GatchaDataType, along with every gatcha index, the purchase
		// flag and the trial value, into a PlayHeroData.
		PlayHeroData _HeroData = new PlayHeroData ();
		
		_HeroData.GatchaDataType = (GatchaDataType)_info.PriceLevel;
		_HeroData.GatchaKeepHeroIndex = _info.KeepHero;
		_HeroData.GatchaKeepInvincibleIndex = _info.KeepInvincible;
		_HeroData.GatchaKeepMagneticIndex = _info.KeepMagnetic;
		_HeroData.GatchaMoreCoinIndex = _info.MoreCoin;
		_HeroData.GatchaMostCoinIndex = _info.MostCoin;
		_HeroData.GatchaObstacleCoinIndex = _info.ObstacleCoin;
		_HeroData.GatchaObstacleSAIndex = _info.ObstacleSA;
		_HeroData.GatchaRunDeathIndex = _info.RunDeath;
		_HeroData.GatchaSAGaugeChargeIndex = _info.SAGaugeCharge;
		_HeroData.GatchaSAGaugeHeroIndex = _info.SAGaugeHero;
		
		_HeroData.IsPurchased = _info.IsPurchased;
		_HeroData.TrialCount = MyApplication.Instance.UserInfoManager.GetUserInfo().GetTrialValue (_info.HeroID);
		
		MyApplication.Instance.InfoManager.SetInfo (_info.HeroID + "_Gatcha", _HeroData);
	}
	
	private void ParserOfGatchaInfoClean(HeroCharacterInfo _info)
	{
				
		// Only the purchase flag and trial value are set; every gatcha field keeps the default of
		// a new PlayHeroData.
		PlayHeroData _HeroData = new PlayHeroData ();
		
		_HeroData.IsPurchased = _info.IsPurchased;
		_HeroData.TrialCount = MyApplication.Instance.UserInfoManager.GetUserInfo().GetTrialValue(_info.HeroID);
		
		MyApplication.Instance.InfoManager.SetInfo (_info.HeroID + "_Gatcha", _HeroData);

	}
	
	
	/// <summary> 
	/// Creates the info hero relay.
	/// </summary>
	private void CreateInfoHeroRelay()
	{
		// Builds the relay deck for the jump deck. Owned heroes in the deck stay as non-trial
		// units, and the remaining slots, up to 4 units in total, are filled with trial heroes
		// taken in priority order from LoopCharacter.
		CharacterType _RecommendedCharacterType = CharacterType.none;

		// Dic ends up holding buyable non-agent heroes the player does not own; BuyHero holds the
		// owned buyable non-agent heroes.
		Dictionary<CharacterType, HeroCharacterInfo>	Dic	= new Dictionary<CharacterType, HeroCharacterInfo>();
		Dictionary<CharacterType, HeroCharacterInfo>	BuyHero 	= new Dictionary<CharacterType, HeroCharacterInfo>();

		MyUIHeroListInfoForReadyLobby myHero = MyApplication.Instance.UserInfoManager.GetmyBuyHero ();
		MyUIHeroListInfoForStore myBuyable = MyApplication.Instance.UserInfoManager.GetmyBuyable ();

		IEnumerator _EtheroInfos = myBuyable.GetHeroCharacterInfoDicEnumerator ();
		
		while (_EtheroInfos.MoveNext ())
		{
			KeyValuePair <CharacterType, HeroCharacterInfo> iter = (KeyValuePair <CharacterType, HeroCharacterInfo>)_EtheroInfos.Current;
			
			HeroCharacterInfo value = iter.Value;

			if (value.IsAgentCharacter())
			{
				continue;
			}

			CharacterData _Etchara= DataManager.GetCharacterData(value.HeroID);
			if (_Etchara.Buyable == false)
			{
				continue;
			}
			
			Dic.Add(value.HeroID, value);
				IEnumerator _EtheroInfo = myHero.GetHeroCharacterInfoDicEnumerator ();
				while (_EtheroInfo.MoveNext ())
				{
					KeyValuePair <CharacterType, HeroCharacterInfo> iter2 = (KeyValuePair <CharacterType, HeroCharacterInfo>)_EtheroInfo.Current;
					
					HeroCharacterInfo value2 = iter2.Value;

					if (value2.IsAgentCharacter())
					{
						continue;
					}

					CharacterData _chara = DataManager.GetCharacterData(value2.HeroID);
					StringMapData _CharaName = DataManager.GetStringMapData (_chara.Name_StringMapID);
					if (_chara.Buyable == false)
					{
						continue;
					}
					HeroCharacterInfo _TempHero = null;
					if (Dic.TryGetValue(value2.HeroID, out _TempHero))
					{
						Dic.Remove(value2.HeroID);
					}		
				}
			
		}
		
		IEnumerator _EtheroInfo2 = myHero.GetHeroCharacterInfoDicEnumerator ();
		
		while (_EtheroInfo2.MoveNext ())
		{
			KeyValuePair <CharacterType, HeroCharacterInfo> iter2 = (KeyValuePair <CharacterType, HeroCharacterInfo>)_EtheroInfo2.Current;
			
			HeroCharacterInfo value2 = iter2.Value;

			if (value2.IsAgentCharacter())
			{
				continue;
			}
			
			CharacterData _chara = DataManager.GetCharacterData(value2.HeroID);

			if (_chara.Buyable == false)
			{
				continue;
			}
			BuyHero.Add(value2.HeroID, value2);
		}
		
		// LoopCharacter is the fill order: shuffled owned CaptainAmerica, BlackWidow, Hulk and
		// IronMan come first, then the other owned heroes shuffled, then the same four among
		// unowned heroes shuffled, then the _T3List3 entries.
		List <int> LoopCharacter = new List<int> ();
		List <int> _TList1 = new List<int>();
		int _TSut = 0;
		
		foreach (CharacterType _et in BuyHero.Keys)
		{
		
			if (_et == CharacterType.CaptainAmerica || _et == CharacterType.BlackWidow || _et == CharacterType.Hulk ||
				_et == CharacterType.IronMan)
			{
				_TList1.Add((int)_et);
			}
		}
		System.Random r3  = new System.Random((int)DateTime.Now.Ticks);
		
		
		// Each position is swapped with a random index from the whole list; the resulting order
		// decides which trial heroes fill the deck.
		for(int i=0; i<_TList1.Count; i++){
			int index1 = r3.Next(_TList1.Count);
			int tempNum1 = _TList1[i];
			_TList1[i] = _TList1[index1];
			_TList1[index1] = tempNum1;
		}
		for (int i = 0; i < _TList1.Count; i++)
		{
			LoopCharacter.Add (_TList1[i]);
			_TSut ++;
		}
		List <int> _TList = new List<int>();
		foreach (CharacterType _et in BuyHero.Keys)
		{

			if (_et != CharacterType.CaptainAmerica && _et != CharacterType.BlackWidow && _et != CharacterType.Hulk &&
				_et != CharacterType.IronMan)
			{
				_TList.Add((int)_et);
			}
		}
		
		
		System.Random r1  = new System.Random((int)DateTime.Now.Ticks);
		
		
		for(int i=0; i<_TList.Count; i++){
			int index = r1.Next(_TList.Count);
			int tempNum = _TList[i];
			_TList[i] = _TList[index];
			_TList[index] = tempNum;
		}
		for (int i = 0; i < _TList.Count; i++)
		{
			LoopCharacter.Add (_TList[i]);
			_TSut ++;
		}
		
		List <int> _T2List2 = new List<int>();
		
		
		foreach (CharacterType _et in Dic.Keys)
		{
			
			
			if (_et == CharacterType.CaptainAmerica || _et == CharacterType.BlackWidow || _et == CharacterType.Hulk ||
				_et == CharacterType.IronMan)
			{
				_T2List2.Add((int)_et);
			}
		}
		System.Random r6  = new System.Random((int)DateTime.Now.Ticks);
		
		
		for(int i=0; i<_T2List2.Count; i++){
			int index6 = r6.Next(_T2List2.Count);
			int tempNum6 = _T2List2[i];
			_T2List2[i] = _T2List2[index6];
			_T2List2[index6] = tempNum6;
		}
		for (int i = 0; i < _T2List2.Count; i++)
		{
			LoopCharacter.Add (_T2List2[i]);
			_TSut ++;
		}
		
		
		
		
		
		List <int> _T3List3 = new List<int>();
		foreach (CharacterType _et in Dic.Keys)
		{
			
			if (_et != CharacterType.CaptainAmerica || _et != CharacterType.BlackWidow || _et != CharacterType.Hulk ||
				_et != CharacterType.IronMan)
			{
				_T3List3.Add((int)_et);
				
			}
		}
		
		
		System.Random r5  = new System.Random((int)DateTime.Now.Ticks);
		
		
		for(int i=0; i<_T3List3.Count; i++){
			int index5 = r5.Next(_T3List3.Count);
			int tempNum5 = _T3List3[i];
			_T3List3[i] = _T3List3[index5];
			_T3List3[index5] = tempNum5;
		}
		for (int i = 0; i < _T3List3.Count; i++)
		{
			LoopCharacter.Add (_T3List3[i]);
		}
		
		IEnumerator _Et1 = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo.GetDeckInfoDicEnumerator();
		while(_Et1.MoveNext())
		{
			KeyValuePair<HeroType, DeckInfo> pair = (KeyValuePair<HeroType, DeckInfo>)_Et1.Current;
			
			// Only the jump deck becomes a relay. Positive slot ids are added first as non-trial
			// units, and empty slots (0 or negative) are skipped rather than kept.
			if (pair.Key == HeroType.jump)
			{
				IEnumerator iterOfDeck = pair.Value.GetHeroesEnumerator();
				RelayDeck deckrelay = new RelayDeck ();
				int deck_idx = 0;
				while(iterOfDeck.MoveNext())
				{
					RelayDeckUnit _RelayDeck = new RelayDeckUnit ();
					CharacterType heroType = CharacterType.none;
					bool isTrial = true;
					if((int)iterOfDeck.Current > 0)
					{
						heroType = (CharacterType)(int)iterOfDeck.Current;
						isTrial = false;

						_RelayDeck._characterType = heroType;
						_RelayDeck._isTrial = isTrial;

						deckrelay.unit.Add(_RelayDeck);
						deck_idx++;
						
						
					}
				}

				// Candidates are added as trial units until the deck holds 4, skipping any hero
				// already present. For example, with 2 owned heroes in the deck, the first 2
				// LoopCharacter entries not already in it are added.
				foreach (int _el in LoopCharacter)
				{
					if (deck_idx < 4)
					{
						bool _Send = true;
						foreach (RelayDeckUnit _ElUnit in deckrelay.unit)
						{
							if ((int)_ElUnit._characterType == _el)
							{
								_Send = false;
							}
						}
						if (_Send)
						{
							RelayDeckUnit _RelayDeck2 = new RelayDeckUnit ();
							_RelayDeck2._characterType = (CharacterType)_el;
							
							_RelayDeck2._isTrial = true;
							deckrelay.unit.Add(_RelayDeck2);
							deck_idx++;
						}
					}
				}
					MyApplication.Instance.InfoManager.SetInfo("Deck_Relay", deckrelay);
			}
		}
		
		// Rewrites the jump deck entry in InfoManager from the relay units, replacing the one
		// CreateInfoManagerDataOfDeck stored. This way the run uses the padded deck.
		IEnumerator iter4 = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo.GetDeckInfoDicEnumerator();
		while(iter4.MoveNext())
		{
			KeyValuePair<HeroType, DeckInfo> pair = (KeyValuePair<HeroType, DeckInfo>)iter4.Current;
			
			if (pair.Key == HeroType.jump)
			{
				CharacterType[] deck = new CharacterType[Common.DeckSlotNumber];
				int deck_idx = 0;
				RelayDeck deckrelay = (RelayDeck)MyApplication.Instance.InfoManager.GetInfo("Deck_Relay");
				foreach (RelayDeckUnit _RDUnit in deckrelay.unit)
				{
					// Relay units are copied in order, owned heroes first and trial heroes after
					// them.
					deck[deck_idx++] = _RDUnit._characterType;
					
				}
				DeckInfo _deckInfo = new DeckInfo(pair.Key, deck);
				MyApplication.Instance.InfoManager.SetInfo("Deck_" + pair.Key, _deckInfo);
			}
		}

		
			BuyHero.Clear ();
		BuyHero = null;
		Dic.Clear ();
		Dic = null;
		LoopCharacter.Clear ();
		LoopCharacter = null;
		
		
	}
}
