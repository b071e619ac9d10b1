/*
 * Runs the hero store screen as a singleton UI root. It loads the store hero list through the user
 * info manager, tracks the selected character, and sends each selection to the info, mission,
 * preview and gatcha panels. Hero purchases (gold or crystal) and gatcha rolls (coin or crystal)
 * look up a goods entry, check the cached balance and call the server with a success and a failure
 * callback. Success callbacks send analytics, refresh the status bar and request the hero list
 * again, and that list callback rebuilds the per-character gatcha data. Because goodsPrice,
 * GOODSINDEX and isExpensiveGatcha carry the chosen item from a button handler to its later
 * callbacks, one purchase must finish before the next one starts.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Heroタイプ.
/// </summary>
public enum HeroType
{
    jump = 1,
    speed = 2,
    electric = 3,
    /// <summary>
    /// last is given speed's value 2, so it compares equal to speed. It is not the highest value:
    /// fly is 5 and my is 8.
    /// </summary>
    last = HeroType.speed,
    none = 0,
    /// <summary>
    /// The deck and store types after jump. No code equates them with speed and electric.
    /// </summary>
    smash = 4,
    fly = 5,
    /// <summary>
    /// Non-heroes: the agents (shield characters) are listed by HeroType none, and Normal and
    /// NONE mark the same "not a hero" test.
    /// </summary>
    NONE = none,
    /// <summary>
    /// shield, Shield and Normal all have the value 0, the same as none. A 0 value therefore
    /// matches all of these names, and Enum.ToString on 0 may print any one of them.
    /// </summary>
    shield = none,
    Shield = none,
    Normal = none,
    /// <summary>
    /// With Icon_Black at 6, FourMan at 7 and my at 8, each non-zero value from 1 to 8 has exactly
    /// one name, except 2, which speed and last share.
    /// </summary>
    Icon_Black = 6,
    FourMan = 7,
    /// <summary>
    /// The store's "my heroes" tab.
    /// </summary>
    my = 8,
}

/// <summary>
/// ヒーローストアUIクラス
/// </summary>
public class MyUIHeroStore : MyUIRoot
{
    [SerializeField]
    ProgressBar _ProgressBar;
    // singleton
    static MyUIHeroStore _instance;


    [SerializeField]
    private MyUIHeroStoreHeroList _uiHeroList;

    [SerializeField]
    private MyUIHeroStoreHeroInfo _uiHeroInfo;

    [SerializeField]
    private MyUIHeroStoreGachaPreview _uiGatchaPreview;

    [SerializeField]
    private MyUIHeroStoreGatcha _uiGatcha;

    [SerializeField]
    private MyUIHeroStoreMission _uiMission;

    /// <summary>
    /// Number of seconds ShowGatchaEndPopUp waits before it shows the next queued popup and removes
    /// the block collider.
    /// </summary>
    [SerializeField]
    private float ShowGatchaEndDelay;

    [SerializeField]
    private MyPopUpList _uiMyPopUpList;

    /// <summary>
    /// InitGatchaPool fills this pool with one group per GatchaType value, and each group is keyed
    /// by the enum name.
    /// </summary>
    [SerializeField]
    private MyPoolManager _gatchaItemPoolManager;

    //-----------------------

    CharacterType _EventBuyAbleCharacterType;

    [SerializeField]
    BoxCollider HeroInfoBlockCollider1;

    [SerializeField]
    BoxCollider HeroInfoBlockCollider2;

    /// <summary>
    /// Shows the time left on the Type3 event. It is hidden when that event's timer completes or
    /// reaches zero.
    /// </summary>
    [SerializeField]
    UILabel _EventGatchaTimerLabel;
    /// <summary>
    /// Composite format that receives hours as argument 0 and minutes as argument 1 from
    /// RemainTime.
    /// </summary>
    [SerializeField]
    string _GatchaTimerStringFormat;
    /// <summary>
    /// Composite format that RemainTimeEvent uses, with the same argument order: hours, then
    /// minutes.
    /// </summary>
    [SerializeField]
    string _GatchaTimerStringFormat2;

    /// <summary>
    /// Name of the clip that AudioController plays each time OnSelectHero changes the selected
    /// hero.
    /// </summary>
    [SerializeField]
    string _audioChnageSwipeName;
    /// <summary>
    /// Every analytics event name is built in this one builder. Each builder step clears it first,
    /// because popup delegates and network callbacks reuse it later.
    /// </summary>
    StringBuilder _sb = new StringBuilder();

    //代金変数
    int goodsPrice = 0;
    /// <summary>
    /// GOODSINDEX and goodsPrice keep the goods entry found by the latest purchase handler.
    /// Callbacks read them afterwards for the server request and for analytics, so a second lookup
    /// before a callback runs changes what that callback reports.
    /// </summary>
    int GOODSINDEX = 0;
    /// <summary>
    /// The gatcha buttons set this before calling the server. OnBtnBuyGoodsItemOfNetworkCallBack
    /// and ReportGatchaKeepAnalytics read it to choose the crystal or the coin event name.
    /// </summary>
    bool isExpensiveGatcha = false;

    //コイン表示
    [SerializeField] UILabel CheapGatchaLabel = null;
    //クリスタル表示
    [SerializeField] UILabel ExpensiveGatchaLabel = null;
    
	/// <summary>
	/// 現在のキャラクタータイプ.
	/// </summary>
    private CharacterType _CurrentCharacterType  = CharacterType.Agent;

    /// <summary>
    /// HeroのTypeGetSet.
    /// </summary>
    public CharacterType CurrentCharacterType
    {
        get { return _CurrentCharacterType; }
        set { _CurrentCharacterType = value; 

            // Every assignment, even one that repeats the current value, checks the list again.
            // The gatcha panel is shown for a purchased hero and the preview for any other.
            ShowMissionGatcha();
        }
    }

    /// <summary>
    /// ガチャ情報Dic.
    /// </summary>
    private Dictionary<CharacterType, PlayHeroData> _gatchaInfoDic = new Dictionary<CharacterType, PlayHeroData>();


    /// <summary>
    /// A plain stored value. Nothing in this class sets it.
    /// </summary>
    public CharacterType EventBuyAbleCharacterType
    {
        get { return _EventBuyAbleCharacterType; }
        set { _EventBuyAbleCharacterType = value; }
    }

	/// <summary>
	/// 現在選択中Heroタイプ.
	/// </summary>
    private HeroType _CurrentHeroType = HeroType.none;

    /// <summary>
    /// HERO TYPEGetSet.
    /// </summary>
    public HeroType CurrentHeroType
    {
        get { return _CurrentHeroType; }
        set { _CurrentHeroType = value; 
        }
    }

    /// <summary>
    /// Set by ChangeHeroDeckInfo. While it is true, leaving the store saves the deck first, and
    /// NextSceneuiRoot is shown only from the save's success callback.
    /// </summary>
    private bool _ChangeHeroDeck = false;

    public bool ChangeHeroDeck
    {
        get { return _ChangeHeroDeck; }
        set { _ChangeHeroDeck = value; }
    }


    /// <summary>
    /// The UI root to open when the store is left. OnBtnBack and OnBtnStartGame set it before the
    /// optional deck save, so CallBackNextSceneuiRoot can read it later.
    /// </summary>
    private MyUIRoot nextSceneuiRoot;

    public MyUIRoot NextSceneuiRoot
    {
        get { return nextSceneuiRoot; }
        set { nextSceneuiRoot = value; }
    }

    /// <summary>
    /// Computed from the gatcha data as it stands before a roll or hero purchase request.
    /// UpdateHeroGatchaInfo uses it to choose between the first-result popup and the select popup.
    /// </summary>
    bool m_FirstGatchaCheck =true;

    protected override void OnMyEnable()
    {
        base.OnMyEnable();

        // The base enable logic runs before CheckSceneEvents, whose body is empty.
        CheckSceneEvents();
    }
    //-----------------------

    /// <summary>
    /// インスタンス取得
    /// </summary>
    /// <returns></returns>
    public static MyUIHeroStore Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // Instance is null until Awake runs and is cleared again in OnDestroy. When several stores
        // exist, the last one to wake is the one exposed.
        _instance = this;
    }

    void Start()
    {
        // The store list for HeroType.none comes back through UpdateHeroListInfo. None of the
        // setup steps below read that list.
        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateHeroListInfo,HeroType.none);
       
        // The pool groups are created before the gatcha panel builds its units, and the gatcha
        // view is enabled before the prices are written.
        InitGatchaPool();
        _uiGatcha.InitGatchaUnits();
        ShowGatcha();
        SetStorePrice();
    }
    /// <summary>
    /// ガチャコインの値段表示UI表示処理
    /// </summary>
    void SetStorePrice()
    {
        // Goes through every goods entry. A gatcha entry with item index 1 puts its coin price on
        // the cheap label, and one with index 2 puts its cash price on the expensive label. A
        // later match overwrites an earlier one, and a null label is skipped.
        GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        IEnumerator enumerator = goodsinfo.GetGoodsEnumeratorList();
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)enumerator.Current;

            if (goodsUnitInfo.Type == GoodsType.Gatcha)
            {
                if (goodsUnitInfo.ItemIndex == 1 && CheapGatchaLabel != null)
                {
                    //コイン
                    CheapGatchaLabel.text = goodsUnitInfo.PriceCoin.ToString();
                }
                if (goodsUnitInfo.ItemIndex == 2 && ExpensiveGatchaLabel != null)
                {
                    //クリスタル
                    ExpensiveGatchaLabel.text = goodsUnitInfo.PriceCash.ToString();
                }
            }
        }
    }
    /// <summary>
    /// OnDisableイベント時
    /// </summary>
    protected override void OnMyDisable()
    {
        base.OnMyDisable();
        // Depends on MyUIMainLobby.Instance existing when the store is disabled.
        MyUIMainLobby.Instance.InitRankListCameraPosition();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Gatcha画像追加
    /// </summary>
    private void InitGatchaPool()
    {
        // Loads one prefab for each GatchaType value by appending the enum name to the folder
        // path. A value named X loads RawResources/UI/Gatcha/Sprites/X.
        foreach (GatchaType data in Enum.GetValues(typeof(GatchaType)))
        {
            string path = "RawResources/UI/Gatcha/Sprites/";
            GameObject obj = (GameObject)ResourceManager.GetResource(path + data, false);
            obj.layer = LayerMask.NameToLayer("HeroStore");
            // Each group keeps five instances, which are released by disabling them rather than
            // destroying them.
            _gatchaItemPoolManager.AddGroup(data.ToString(), obj, 5, MyPoolManager.PathData.ObjReleaseMode.disable);
        }
    }

    # region processing to Button

    /// <summary>
    /// ミッションガチャ表示
    /// </summary>
    void ShowMissionGatcha()
    {
        // Checks every list unit against CurrentCharacterType. If no unit matches, for example
        // before the list has loaded, the preview and gatcha panels stay as they are.
        IEnumerator enumerator = _uiHeroList.GetHeroListUnitsEnumerator();
        while (enumerator.MoveNext())
        {
            MyUIHeroStoreHeroListUnit unit = (MyUIHeroStoreHeroListUnit)enumerator.Current;

            if (unit.CharacterType == CurrentCharacterType)
            {
                if (unit.IsPurchased == true)
                {
                    ShowGatcha();
                }
                else
                {
                    ShowPreview();
                }

            }
        }
    }

    void Update ()
    {
        //Back key

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // In Unity the Android back key arrives as Escape, so it follows the same path as the
            // on-screen back button.
            OnBtnBack();
        }
    }

    void OnBtnBack()
    {
        LogManager.Log(LogLevel.temp, "OnBtnBack");
        OnBtnBackOfHeroType(HeroType.none);
        NextSceneuiRoot = MyUIMainLobby.Instance;

        // When the deck has changed, the save callback opens the lobby. Otherwise the lobby name
        // is recorded under UIRootName and the lobby is opened straight away.
        if (ChangeHeroDeck == true)
        {
            SetHeroListDeckInfo();
        }
        else
        {
            MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIMainLobby");
            MyUICommon.Instance.ShowUIRoot(NextSceneuiRoot);
        }
    }

	/// <summary>
	/// 「ゲームを開始」ボタンのメソッド
	/// </summary>
    void OnBtnStartGame()
    {
		MyApplication.Instance.SendDMOgameAction ("store", "GUI_Tap_Shop_Ready", string.Empty, string.Empty);
        
        // The ready lobby is recorded as UIRootName before the code chooses between the save path
        // and direct navigation.
        MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIReadyLobby");
        LogManager.Log(LogLevel.temp, "OnBtnStartGame");
        // The selected character is passed to the ready lobby before that lobby is shown.
        MyUIReadyLobby.Instance.CurrentCharacterType = CurrentCharacterType;
        NextSceneuiRoot = MyUIReadyLobby.Instance;

        if (ChangeHeroDeck == true)
        {
            SetHeroListDeckInfo();
        }
        else
        {
            MyUICommon.Instance.ShowUIRoot(NextSceneuiRoot);
        }
    }

	/// <summary>
	/// 「マイヒーロー」ボタンのメソッド
	/// </summary>
    void OnBtnMyHero()
    {
        LogManager.Log(LogLevel.temp, "OnBtnMyHero");

        // Requests only the owned heroes for CurrentHeroType. UpdateHeroListInfoInStore rebuilds
        // the list and then selects the first unit.
        MyApplication.Instance.UserInfoManager.GetMyHeroListInfoOfStore(UpdateHeroListInfoInStore, CurrentHeroType);

    }

	/// <summary>
	/// 「ゴールドで開放」ボタンのメソッド
	/// </summary>
    private void OnBtnBuyHeroByGold()
    {
        _sb.Remove (0, _sb.Length);
        // The event name is "GUI_Tap_Shop_", then the character enum name, then "_Purchase". For a
        // character named X this gives GUI_Tap_Shop_X_Purchase.
        _sb.Append ("GUI_Tap_Shop_");
        _sb.Append (CurrentCharacterType.ToString ());
        _sb.Append ("_Purchase");
        MyApplication.Instance.SendDMOgameAction ("store", _sb.ToString(), string.Empty, string.Empty);

        GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();

        IEnumerator enumerator = goodsinfo.GetGoodsEnumeratorList();
        // Price and index are reset first, so a character without a Hero_Gold entry ends with
        // price 0 and index 0. When several entries match, the last one wins.
        goodsPrice = 0;
        GOODSINDEX = 0;
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)enumerator.Current;
            // The goods item index is compared with the integer value of the character enum.
            if (goodsUnitInfo.Type == GoodsType.Hero_Gold &&  goodsUnitInfo.ItemIndex == (int)CurrentCharacterType)
            {
                goodsPrice = goodsUnitInfo.PriceCoin;
                GOODSINDEX = goodsUnitInfo.GoodsIndex;
            }
        }

        Popup_OK_Cancel_param param = new Popup_OK_Cancel_param();
        
        // The string map entry is a format that receives the character name as {0} and the gold
        // price as {1}.
        param._contents = string.Format(DataManager.GetStringMapData(5108).Data, DataManager.GetCharacterData(CurrentCharacterType).GetName(), goodsPrice);
        // Runs when the popup is confirmed. The balance is checked on the client against the
        // cached GameMoney, and an equal balance passes: with 500 gold and a price of 500, the
        // purchase request is sent.
        param.Value1_del = delegate ()
        {
            _sb.Remove(0, _sb.Length);
            _sb.Append("GUI_Tap_Shop_");
            _sb.Append(CurrentCharacterType.ToString());
            _sb.Append("_Purchase_Popup_gold_Yes");
            MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);

            PopupManager.Instance.StartProgress();
            int NowGoldCoin = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
            if (NowGoldCoin >= goodsPrice)
            {
                MyApplication.Instance.UserInfoManager.GetBuyGoodsInfoFromHeroGold(GOODSINDEX, OnBtnBuyHeroGoldCallBack, OnBtnBuyGoodsHeroCallBackFailed);
               
            }
            else if(NowGoldCoin < goodsPrice)
            {
                MyApplication.Instance.SendDMOgameAction ("all", "GUI_GoldCharge", string.Empty, string.Empty);
                PopupManager.Instance.EndProgress();
                PopupManager.Instance.DefaultBuyGoldPopUp ();
            }
        };

        // Declining only records an analytics event; the goods lookup above stays in the fields.
        param.Value2_del = delegate () {
            _sb.Remove(0, _sb.Length);
            _sb.Append("GUI_Tap_Shop_");
            _sb.Append(CurrentCharacterType.ToString());
            _sb.Append("_Purchase_Popup_gold_No");
            MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);
        };

        _sb.Remove(0, _sb.Length);
        _sb.Append("GUI_Tap_Shop_");
        _sb.Append(CurrentCharacterType.ToString());
        _sb.Append("_Purchase_Popup_gold");
        // The popup-shown event is sent before the confirmation popup appears.
        MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);
        PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK_CANCEL, param);
        PopupManager.Instance.ShowPopup (popupInfo);
    }

	/// <summary>
	/// 「クリスタルで解放」ボタンのメソッド
	/// </summary>
    private void OnBtnBuyHeroByCrystal()
    {
        _sb.Remove(0, _sb.Length);
        _sb.Append("GUI_Tap_Shop_");
        _sb.Append(CurrentCharacterType.ToString());
        _sb.Append("_Purchase");
        MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);

        GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        IEnumerator enumerator = goodsinfo.GetGoodsEnumeratorList();

        goodsPrice = 0;
        GOODSINDEX = 0;
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)enumerator.Current;
            // Same lookup as the gold path, except it uses Hero_Cash entries and their PriceCash.
            if (goodsUnitInfo.Type == GoodsType.Hero_Cash && goodsUnitInfo.ItemIndex == (int)CurrentCharacterType)
            {
                goodsPrice = goodsUnitInfo.PriceCash;
                GOODSINDEX = goodsUnitInfo.GoodsIndex;
            }
        }
        Popup_OK_Cancel_param param = new Popup_OK_Cancel_param();
        param._contents = string.Format(DataManager.GetStringMapData(5107).Data, DataManager.GetCharacterData(CurrentCharacterType).GetName(), goodsPrice);
        param.Value1_del = delegate ()  {

            _sb.Remove(0, _sb.Length);
            _sb.Append("GUI_Tap_Shop_");
            _sb.Append(CurrentCharacterType.ToString());
            _sb.Append("_Purchase_Popup_crystal_Yes");
            MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);
            
            
            PopupManager.Instance.StartProgress();
            int NowCashCoin = MyApplication.Instance.UserInfoManager.GetUserInfo().Cash;
            if (NowCashCoin >= goodsPrice)
            {
                // The crystal purchase uses the same server request as the gold one. Only the
                // success callback, OnBtnBuyHeroCrystalCallBack, is different.
                MyApplication.Instance.UserInfoManager.GetBuyGoodsInfoFromHeroGold(GOODSINDEX, OnBtnBuyHeroCrystalCallBack, OnBtnBuyGoodsHeroCallBackFailed);
            }
            else if (NowCashCoin < goodsPrice)
            {
                MyApplication.Instance.SendDMOgameAction ("all", "GUI_CrystallCharge", string.Empty, string.Empty);
                PopupManager.Instance.EndProgress();
                PopupManager.Instance.DefaultBuyCash();
            }
        };

        param.Value2_del = delegate ()
        {
            _sb.Remove(0, _sb.Length);
            _sb.Append("GUI_Tap_Shop_");
            _sb.Append(CurrentCharacterType.ToString());
            _sb.Append("_Purchase_Popup_crystal_No");
            MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);
        };

        _sb.Remove(0, _sb.Length);
        _sb.Append("GUI_Tap_Shop_");
        _sb.Append(CurrentCharacterType.ToString());
        _sb.Append("_Purchase_Popup_crystal");
        MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);
        PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK_CANCEL, param);
        PopupManager.Instance.ShowPopup(popupInfo);
    }

    /// <summary>
    /// ゴールドでの購入成功時呼び出されコールバックメソッド
    /// </summary>
    private void OnBtnBuyHeroGoldCallBack()
    {
        // The price is negated to report spending, so a price of 300 is sent as -300.0.
        float goodsPriceFixed = goodsPrice * -1.0f;
        
        _sb.Remove(0, _sb.Length);
        _sb.Append(CurrentCharacterType.ToString());
        _sb.Append("_Purchase_gold_complete");

        // The first report describes the goods entry by its index with quantity "1". The second
        // describes the character itself, together with the gold balance read from the user info
        // at this point.
        TaldaTix.itemInfo itemInfoShop = new TaldaTix.itemInfo(GOODSINDEX.ToString(), "1");
        MyApplication.Instance.SendDMOinAppCurrencyAction("gold", goodsPriceFixed, _sb.ToString(), itemInfoShop, "consumable", 0);
        
        UserInfo userinfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
        int NowGoldBalance = userinfo.GameMoney;
        
        TaldaTix.itemInfo itemInfoCharacter = new TaldaTix.itemInfo(CurrentCharacterType.ToString(), "1");
        MyApplication.Instance.SendDMOCurrencyAction("gold", goodsPriceFixed, "character", itemInfoCharacter, "durable", NowGoldBalance, null);

        // Shared success handling runs after both analytics reports.
        OnBtnBuyGoodsHeroCallBack();
    }
    
	/// <summary>
	/// クリスタルでの購入成功時呼び出されコールバックメソッド
	/// </summary>
    private void OnBtnBuyHeroCrystalCallBack()
    {
        float goodsPriceFixed = goodsPrice * -1.0f;
        
        _sb.Remove(0, _sb.Length);
        _sb.Append(CurrentCharacterType.ToString());
        _sb.Append("_Purchase_crystal_complete");
        
        TaldaTix.itemInfo itemInfo = new TaldaTix.itemInfo(GOODSINDEX.ToString(), "1");
        MyApplication.Instance.SendDMOinAppCurrencyAction("crystal", goodsPriceFixed, _sb.ToString(), itemInfo, "consumable", 0);
        
        UserInfo userinfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
        int NowCashBalance = userinfo.Cash;
        
        TaldaTix.itemInfo itemInfoCharacter = new TaldaTix.itemInfo(CurrentCharacterType.ToString(), "1");
        MyApplication.Instance.SendDMOCurrencyAction("crystal", goodsPriceFixed, "character", itemInfoCharacter, "durable", NowCashBalance, null);
        
        OnBtnBuyGoodsHeroCallBack();
    }
    
    /// <summary>
    /// 購入成功時ネットワーク上で呼び出されコールバックメソッド
    /// </summary>
    private void OnBtnBuyGoodsHeroCallBack()
    {
        // Closes the progress indicator, records the purchased hero in the shared info manager,
        // refreshes the status bar currency and reloads the store list into UpdateBuyGoodsHero.
        PopupManager.Instance.EndProgress();
        
        MyApplication.Instance.InfoManager.SetInfo("ShopBuyHero", true);
        MyApplication.Instance.InfoManager.SetInfo("ShopInfoCharacterType", CurrentCharacterType);

        MyUICommon.Instance.SetStatusBarCashInfo();

        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateBuyGoodsHero, CurrentHeroType);
        

        // A completion popup is queued and shown. Pressing OK there runs ShowShopInfo.
        Popup_OK_param param = new Popup_OK_param();
        param._contents = DataManager.GetStringMapData(5940).Data;
        param.Value1_del = ShowShopInfo;
        param.UpdateTransform_param = 0;
        PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK, param);
        PopupManager.Instance.Add(popupInfo);
        PopupManager.Instance.ShowPopupNext();
    }

    private void ShowShopInfo()
    {
        DefaultDelegate showStoreDelegate = EndPopUp;
        // EndPopUp is registered under ShopInfoOnEndDel before the shop info popup is opened, and
        // the lobby hero list is updated afterwards.
        MyApplication.Instance.InfoManager.SetInfo("ShopInfoOnEndDel",showStoreDelegate);
        ShopInfoPopup.Instance.ShowInfoPopup();

        MyUIMainLobby.Instance.UpdateLobbyHeroListInfoFromHeroStore();
    }

    private void EndPopUp()
    {
        ShopInfoPopup.Instance.Close();
    }

    /// <summary>
    /// Refreshes the list units for every hero except Agent, NickFury and MariaHill, which all list
    /// handlers leave out. It then reapplies the selection and resets the lobby deck.
    /// </summary>
    private void UpdateBuyGoodsHero(MyUIHeroListInfoForStore heroListInfo)
    {
        IEnumerator enumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<CharacterType, HeroCharacterInfo> dicPair = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator.Current;
            HeroCharacterInfo heroInfo = dicPair.Value;

            if (heroInfo.HeroID != CharacterType.Agent && heroInfo.HeroID != CharacterType.NickFury && heroInfo.HeroID != CharacterType.MariaHill)
            {
                _uiHeroList.ResetHeroListUnit(heroInfo);
            }
        }
        RefreshHeroList(CurrentCharacterType);
        MyDeckSettingSave();

        // The first-roll check reads the gatcha data the store already holds, because nothing in
        // this method rebuilds it. The second list request's callback, UpdateHeroGatchaInfo,
        // rebuilds that data and queues a gatcha popup based on this flag.
        m_FirstGatchaCheck = CheckFirstGatcha();
        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateHeroGatchaInfo, CurrentHeroType);
    }

    private void OnBtnBuyGoodsHeroCallBackFailed()
    {
        Debug.Log("OnBtnBuyGoodsHeroCallBackFailed : ");
        PopupManager.Instance.EndBlockCollider();
        PopupManager.Instance.EndProgress();

        // For a positive error code, a fixed string-map message is queued and shown. For zero or a
        // negative code, the network manager's own error popup is shown.
        if (MyApplication.Instance.NetworkManager.ErrorCode > 0)
        {
            Popup_OK_param param = new Popup_OK_param();
            StringMapData stringMapData = DataManager.GetStringMapData(5955);
            param._contents = stringMapData.Data;
            param.UpdateTransform_param = 0;
            PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK, param);
            PopupManager.Instance.Add(popupInfo);
            PopupManager.Instance.ShowPopupNext();
        }
        else
        {
            MyApplication.Instance.NetworkManager.PopupError(MyApplication.Instance.NetworkManager.ErrorCode);
        }
    }

    #region Btn process Gatcha
    /// <summary>
    /// ガチャ購入(コイン)
    /// </summary>
    void OnBtnBuyCheapGatcha()
    {

		// Progress and the block collider are started before the lookup. Every early return below
		// must close both again.
		MyApplication.Instance.SendDMOgameAction("store", "GUI_Tap_Shop_Ability_Cheap", string.Empty, string.Empty);

        PopupManager.Instance.StartProgress();
        PopupManager.Instance.StartBlockCollider();
        LogManager.Log(LogLevel.temp, "OnBtnBuyCheapGatcha");
        GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        IEnumerator enumerator = goodsinfo.GetGoodsEnumeratorList();

       
        // Neither field is reset beforehand. If no gatcha entry has item index 1, the values from
        // the previous lookup stay.
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)enumerator.Current;
            if (goodsUnitInfo.Type == GoodsType.Gatcha && goodsUnitInfo.ItemIndex == 1)
            {
                GOODSINDEX = goodsUnitInfo.GoodsIndex;
                goodsPrice = goodsUnitInfo.PriceCoin;
            }
        }

        int NowGoldCoin = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
           
            // A price of 0 skips the balance check. With a price of 100, a balance of 80 opens the
            // gold charge popup, while a balance of 100 continues.
            if (goodsPrice!=0 && NowGoldCoin < goodsPrice)
            {
                PopupManager.Instance.EndProgress();
                PopupManager.Instance.EndBlockCollider();

                MyApplication.Instance.SendDMOgameAction ("all", "GUI_GoldCharge", string.Empty, string.Empty);
                PopupManager.Instance.DefaultBuyGoldPopUp();
                // EnableButtonReturn closes progress and the collider again one second later.
                StartCoroutine("EnableButtonReturn");
                return;
            }


            // Measured before the roll so the result callback knows whether this character had any
            // kept slots beforehand.
            m_FirstGatchaCheck = CheckFirstGatcha();
            Debug.Log("FristGatchaCheck : " + m_FirstGatchaCheck);

            isExpensiveGatcha = false;
            MyApplication.Instance.UserInfoManager.GetBuyGoodsInfoFromGatcha(OnBtnBuyGoodsItemOfNetworkCallBack, OnBtnBuyGoodsCallBackFailed, GOODSINDEX, CurrentCharacterType);
    }

    /// <summary>
    /// Closes progress, refreshes the currency display and reloads the list into
    /// UpdateHeroGatchaInfo, without sending analytics.
    /// </summary>
    void EventGatchaSuccessCallBack()
    {
        PopupManager.Instance.EndProgress();

        MyUICommon.Instance.SetStatusBarCashInfo();
        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateHeroGatchaInfo, CurrentHeroType);
    }

    /// <summary>
    /// ガチャ購入(クリスタル)
    /// </summary>
    void OnBtnBuyExpensiveGatcha()
    {
		MyApplication.Instance.SendDMOgameAction ("store", "GUI_Tap_Shop_Ability_Expensive", string.Empty, string.Empty);

        PopupManager.Instance.StartProgress();
        PopupManager.Instance.StartBlockCollider();
        LogManager.Log(LogLevel.temp, "OnBtnBuyExpensiveGatcha");
        GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        IEnumerator enumerator = goodsinfo.GetGoodsEnumeratorList();
        
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)enumerator.Current;
            if (goodsUnitInfo.Type == GoodsType.Gatcha && goodsUnitInfo.ItemIndex == 2)
            {
                GOODSINDEX = goodsUnitInfo.GoodsIndex;
                goodsPrice = goodsUnitInfo.PriceCash;
            }
        }

        // On this crystal path the first-roll check runs before the balance check, so it is
        // updated even when the purchase is refused.
        m_FirstGatchaCheck = CheckFirstGatcha();
        Debug.Log("FristGatchaCheck : " + m_FirstGatchaCheck);

        int NowCashCoin = MyApplication.Instance.UserInfoManager.GetUserInfo().Cash;
        if (goodsPrice!=0 && NowCashCoin < goodsPrice)
        {
            PopupManager.Instance.EndProgress();
            PopupManager.Instance.EndBlockCollider();
            MyApplication.Instance.SendDMOgameAction ("all", "GUI_CrystalCharge", string.Empty, string.Empty);
            PopupManager.Instance.DefaultBuyCash();
            StartCoroutine("EnableButtonReturn");
            return;
        }
        // Set only after the balance check passes, right before the request.
        isExpensiveGatcha = true;
        MyApplication.Instance.UserInfoManager.GetBuyGoodsInfoFromGatcha(OnBtnBuyGoodsItemOfNetworkCallBack, OnBtnBuyGoodsCallBackFailed, GOODSINDEX, CurrentCharacterType);
    }

    /// <summary>
    /// Logs the spend with the negated price under the currency that isExpensiveGatcha selects,
    /// then reloads the list so UpdateHeroGatchaInfo can show the result.
    /// </summary>
    private void OnBtnBuyGoodsItemOfNetworkCallBack()
    {
        PopupManager.Instance.EndProgress();

        MyUICommon.Instance.SetStatusBarCashInfo();
        if(isExpensiveGatcha)
        {
            TaldaTix.itemInfo itemInfo = new TaldaTix.itemInfo(GOODSINDEX.ToString(), "1");
            MyApplication.Instance.SendDMOinAppCurrencyAction("crystal", goodsPrice * -1.0f, "GUI_Tap_Shop_Ability_Expensive", itemInfo, "nonconsumable", 0);
        }
        else
        {
            TaldaTix.itemInfo itemInfo = new TaldaTix.itemInfo(GOODSINDEX.ToString(), "1");
            MyApplication.Instance.SendDMOinAppCurrencyAction("gold", goodsPrice * -1.0f, "GUI_Tap_Shop_Ability_Cheap", itemInfo, "nonconsumable", 0);
        }
        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateHeroGatchaInfo, CurrentHeroType);
    }

    /// <summary>
    /// Progress is closed here, but the block collider stays up until EnableButtonReturn ends it a
    /// second later.
    /// </summary>
    private void OnBtnBuyGoodsCallBackFailed()
    {
        PopupManager.Instance.EndProgress();

        MyUICommon.Instance.SetStatusBarCashInfo();

        Popup_OK_param param = new Popup_OK_param();
        StringMapData stringMapData = DataManager.GetStringMapData(5958);
        param._contents = stringMapData.Data;
        param.UpdateTransform_param = 0;
        PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK, param);
        PopupManager.Instance.Add(popupInfo);
        PopupManager.Instance.ShowPopupNext();
        StartCoroutine("EnableButtonReturn");
    }
    #endregion
    /// <summary>
    /// ガチャ情報更新処理
    /// </summary>
    /// <param name="heroListInfo">HeroListInfo</param>
    void UpdateHeroGatchaInfo(MyUIHeroListInfoForStore heroListInfo)
    {
        // The dictionary is rebuilt from the fresh server data. Skipped characters have no entry.
        _gatchaInfoDic.Clear();
        IEnumerator enumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<CharacterType, HeroCharacterInfo> dicPair = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator.Current;
            HeroCharacterInfo heroInfo = dicPair.Value;

            if (heroInfo.HeroID != CharacterType.Agent && heroInfo.HeroID != CharacterType.NickFury && heroInfo.HeroID != CharacterType.MariaHill)
            {
                _uiHeroList.ChangeHeroListUnit(heroInfo);
                ParserOfGatchaInfo(heroInfo);
            }
        }
        // CurrentCharacterType must be one of the heroes kept by the filter. Otherwise the
        // dictionary indexer throws KeyNotFoundException.
        _uiGatcha.SetGatcha(_gatchaInfoDic[CurrentCharacterType], false);


        // When the character had no kept slots before the roll, input is released after one second
        // and the first-result popup is queued and shown at once.
        if(m_FirstGatchaCheck)
        {
            StartCoroutine ("EnableButtonReturn");
            PopUp_GatchaFirst_param param = new PopUp_GatchaFirst_param();
            param._characterType  = CurrentCharacterType;
            param._PlayHeroData = _gatchaInfoDic[CurrentCharacterType];
            PopupInfo popupInfo = new PopupInfo(POPUPTYPE.BUY_GATCHAFIRST, param);
            PopupManager.Instance.Add(popupInfo);
            PopupManager.Instance.ShowPopupNext();
        }
        else
        {
            // Otherwise the coin gatcha entry with item index 3 is looked up, and its goods index
            // travels in the popup's Value1_param for BuyGatchaAbort.
            GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
            IEnumerator _enumerator = goodsinfo.GetGoodsEnumeratorList();
            while (_enumerator.MoveNext())
            {
                GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)_enumerator.Current;
                if (goodsUnitInfo.Type == GoodsType.Gatcha && goodsUnitInfo.ItemIndex == 3)
                {
                    GOODSINDEX = goodsUnitInfo.GoodsIndex;
                    goodsPrice = goodsUnitInfo.PriceCoin;
                }
            }
            PopUp_GatchaSelect_param param = new PopUp_GatchaSelect_param();
            param._characterType = CurrentCharacterType;
            param._PlayHeroData = _gatchaInfoDic[CurrentCharacterType];
            param.Value1_param = GOODSINDEX;
            param.Value1_del = BuyGatchaAbort;
            PopupInfo popupInfo = new PopupInfo(POPUPTYPE.BUY_GATCHASELECT, param);
            // This popup is only queued. It is shown by a later ShowPopupNext call, such as the
            // one in ShowGatchaEndPopUp, which also removes the block collider.
            PopupManager.Instance.Add(popupInfo);
        }
    }

    private IEnumerator ShowGatchaEndPopUp()
    {
        // The configured delay runs before the queued popup appears and the block collider is
        // removed.
        yield return new WaitForSeconds(ShowGatchaEndDelay);
        PopupManager.Instance.ShowPopupNext();
        PopupManager.Instance.EndBlockCollider();
    }
    

    /// <summary>
    /// ガチャ情報の解析
    /// </summary>
    /// <param name="_info">情報</param>
    private void ParserOfGatchaInfo(HeroCharacterInfo _info)
    {
        // Copies the ten slot indices and casts PriceLevel to GatchaDataType. Dictionary.Add
        // throws on a duplicate HeroID, so each caller clears _gatchaInfoDic before a rebuild.
        PlayHeroData playheroData = new PlayHeroData();
        playheroData.GatchaDataType = (GatchaDataType)_info.PriceLevel;
        playheroData.GatchaKeepHeroIndex = _info.KeepHero;
        playheroData.GatchaKeepInvincibleIndex = _info.KeepInvincible;
        playheroData.GatchaKeepMagneticIndex = _info.KeepMagnetic;
        playheroData.GatchaMoreCoinIndex = _info.MoreCoin;
        playheroData.GatchaMostCoinIndex = _info.MostCoin;
        playheroData.GatchaObstacleCoinIndex = _info.ObstacleCoin;
        playheroData.GatchaObstacleSAIndex = _info.ObstacleSA;
        playheroData.GatchaRunDeathIndex = _info.RunDeath;
        playheroData.GatchaSAGaugeChargeIndex = _info.SAGaugeCharge;
        playheroData.GatchaSAGaugeHeroIndex = _info.SAGaugeHero;
        _gatchaInfoDic.Add(_info.HeroID, playheroData);

    }
    #region あきらめる
    private void BuyGatchaAbort(object _param)
    {
        PopupManager.Instance.StartProgress();
        PopupManager.Instance.StartBlockCollider();
        // The popup passes back the goods index it was given as a boxed int. A value of any other
        // type makes this cast throw.
        GOODSINDEX = (int)_param;
        // The request uses the same gatcha purchase call as a roll, but with
        // BuyGatchaAbortCallBack as its success callback.
        MyApplication.Instance.UserInfoManager.GetBuyGoodsInfoFromGatcha(BuyGatchaAbortCallBack, OnBtnBuyGoodsAbortCallBackFailed, GOODSINDEX, CurrentCharacterType);
    }
    private void OnBtnBuyGoodsAbortCallBackFailed()
    {
        PopupManager.Instance.EndProgress();
        // Unlike a failed roll, this failure removes progress and the block collider straight
        // away.
        PopupManager.Instance.EndBlockCollider();

        MyUICommon.Instance.SetStatusBarCashInfo();

        Popup_OK_param param = new Popup_OK_param();
        StringMapData stringMapData = DataManager.GetStringMapData(5960);
        param._contents = stringMapData.Data;
        param.UpdateTransform_param = 0;
        PopupInfo popupInfo = new PopupInfo(POPUPTYPE.OK, param);
        PopupManager.Instance.Add(popupInfo);
        PopupManager.Instance.ShowPopupNext();
    }

    private void BuyGatchaAbortCallBack()
    {
        MyUICommon.Instance.SetStatusBarCashInfo();

        // Analytics are sent before the list reload, while goodsPrice and GOODSINDEX still hold
        // the index-3 entry set in UpdateHeroGatchaInfo.
        ReportGatchaKeepAnalytics();
        
        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateHeroBuyGatchaAbort, CurrentHeroType);
    }

    void ReportGatchaKeepAnalytics()
    {
        // The event name depends on which roll led to this popup. The currency argument is gold in
        // both cases.
        float goodsPriceFixed = goodsPrice * -1.0f;
        TaldaTix.itemInfo itemInfo = new TaldaTix.itemInfo(GOODSINDEX.ToString(), "1");
        string shopItemName;
        if(isExpensiveGatcha)
        {
            shopItemName = "GUI_Tap_Shop_Ability_Expensive_Popup_Ability_Keep";
        }
        else
        {
            shopItemName = "GUI_Tap_Shop_Ability_Cheap_Popup_Ability_Keep";
        }
        MyApplication.Instance.SendDMOgameAction ("store", shopItemName, string.Empty, string.Empty);
        MyApplication.Instance.SendDMOinAppCurrencyAction ("gold", goodsPriceFixed, shopItemName, itemInfo, "nonconsumable", 0);
    }
    
    /// <summary>
    /// ガチャ情報更新処理
    /// </summary>
    /// <param name="heroListInfo">HeroListInfo</param>
    private void UpdateHeroBuyGatchaAbort(MyUIHeroListInfoForStore heroListInfo)
    {
        // Rebuilds the list units and gatcha data the same way as UpdateHeroGatchaInfo, but queues
        // no popup. It then releases input.
        _gatchaInfoDic.Clear();
        IEnumerator enumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<CharacterType, HeroCharacterInfo> dicPair = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator.Current;
            HeroCharacterInfo heroInfo = dicPair.Value;

            if (heroInfo.HeroID != CharacterType.Agent && heroInfo.HeroID != CharacterType.NickFury && heroInfo.HeroID != CharacterType.MariaHill)
            {
                _uiHeroList.ChangeHeroListUnit(heroInfo);
                ParserOfGatchaInfo(heroInfo);
            }
        }
        _uiGatcha.SetGatcha(_gatchaInfoDic[CurrentCharacterType], false);

        PopupManager.Instance.EndProgress();
        StartCoroutine("EnableButtonReturn");
    }
#endregion

    private IEnumerator EnableButtonReturn()
    {
        // The one-second wait keeps the blocker up briefly, so repeated taps do not start a second
        // request.
        yield return new WaitForSeconds(1.0f);
        PopupManager.Instance.EndProgress();
        PopupManager.Instance.EndBlockCollider();
    }

    void OnBtnHeroType(HeroType heroType)
    {

    }

    void OnBtnBackOfHeroType(HeroType heroType)
    {

    }

    void OnSelectHero(CharacterType characterType)
    {
        // The panels are updated for the new character first. The assignment below then runs the
        // property setter, which switches between gatcha and preview.
        UpdateHeroInfo(characterType);
        UpdatePreview(characterType);
        UpdateGatcha(characterType);

        AudioController.Play(_audioChnageSwipeName);

        CurrentCharacterType = characterType;

    }

    #endregion

    #region process Popup
    private void PopUPGatchaPictorial()
    {
        GatchaPictorialPopup.Instance.ShowGatchaPictorialPopup();
    }

    private void OnGatchaEndPopUpShow()
    {
        StartCoroutine("ShowGatchaEndPopUp");
    }
    #endregion


    void SetAverageGrade(string _AverageGrade)
    {
        _uiHeroInfo.SetGatchaAverage(_AverageGrade);
    }

    /// <summary>
    /// プレビュー表示
    /// </summary>
    void ShowPreview()
    {
        // ShowPreview and ShowGatcha always enable one of the two panels and disable the other.
        _uiGatchaPreview.Enable();
        _uiGatcha.Disable();
    }

    /// <summary>
    /// ガチャ画面表示
    /// </summary>
    void ShowGatcha()
    {
        _uiGatchaPreview.Disable();
        _uiGatcha.Enable();
    }

    #region Herol Change Info
    void ShowHeroDeck()
    {
    }

	/// <summary>
	/// ヒーロー変更画面を閉じる
	/// </summary>
    void CloseHeroDeck()
    {
    }
    /// <summary>
    /// デッキセットの情報を設定、現在選択しているタイプと同じならトグルを選択する
    /// </summary>
    /// <param name="_herotype">_Herotype.</param>
    private void SetHeroOfDeckInfo(HeroType _herotype)
    {

        CharacterData data = DataManager.GetCharacterData(CurrentCharacterType);

        if (data.Buyable && _herotype == HeroType.jump)
        {
        }
    }

    private void ChangeHeroDeckInfo()
    {
        // Marks the deck as changed, so the next back or start action saves it before leaving.
        ChangeHeroDeck = true;
    }
    private void SetHeroListDeckInfo()
    {
        if (ChangeHeroDeck == true)
        {
            // The flag is cleared before the asynchronous save, so a second exit does not send it
            // again. If the save fails, the failure is only logged and the store stays open.
            ChangeHeroDeck = false;
            MyApplication.Instance.UserInfoManager.SetHeroDeckListInfo(CallBackNextSceneuiRoot, CallBackNextSceneuiRootFailed);
        }
    }
    private void CallBackNextSceneuiRoot()
    {
        MyUICommon.Instance.ShowUIRoot(NextSceneuiRoot);

    }
    private void CallBackNextSceneuiRootFailed()
    {
        Debug.Log("Failed Scene Load");
    }

    #endregion

    #region method

    /// <summary>
    /// HeroListInfoを更新
    /// </summary>
    /// <param name="heroListInfo">MyUIHeroListInfoForStore</param>
    void UpdateHeroListInfo(MyUIHeroListInfoForStore heroListInfo)
    {
        UpdateHeroList(heroListInfo);
        // Selects the list unit whose index equals the integer value of CurrentCharacterType.
        _uiHeroList.SelectHeroListUnitAt((int)CurrentCharacterType);
    }

    void UpdateHeroListInfoInStore(MyUIHeroListInfoForStore heroListInfo)
    {
        UpdateHeroList(heroListInfo);
        // After loading owned heroes, the first unit is selected.
        _uiHeroList.SelectHeroListUnitAtLobby(0);
    }

    void UpdateHeroList(MyUIHeroListInfoForStore heroListInfo)
    {
        // Both the list units and the gatcha data are cleared, so every hero is added again from
        // the server data.
        _uiHeroList.ClearHeroListUnits();
        _gatchaInfoDic.Clear();
        int UnPurchaseHeroItemNum = 0;
        IEnumerator enumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<CharacterType, HeroCharacterInfo> dicPair = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator.Current;
            HeroCharacterInfo heroInfo = dicPair.Value;
            if (heroInfo.HeroID != CharacterType.Agent && heroInfo.HeroID != CharacterType.NickFury && heroInfo.HeroID != CharacterType.MariaHill)
            {
                _uiHeroList.AddHeroListUnit(heroInfo);
                CharacterData data = DataManager.GetCharacterData(heroInfo.HeroID);
                // UnPurchaseHeroItemNum limits this to one, so only the first buyable hero found
                // becomes current. If no hero is buyable, the previous selection stays. Each
                // assignment also runs the setter's purchase check against the list as it is being
                // built.
                if (UnPurchaseHeroItemNum < 1 && data.Buyable)
                {
                    CurrentCharacterType = heroInfo.HeroID;
                    UnPurchaseHeroItemNum++;
                }

                ParserOfGatchaInfo(heroInfo);
            }
        }
        // The panels are refreshed once, for the final selection.
        RefreshHeroList(CurrentCharacterType);
    }

    public void RefreshHeroListFromInviteFriends()
    {
        // Follows the same reload path as a successful hero purchase.
        MyApplication.Instance.UserInfoManager.GetHeroListInfoOfStore(UpdateBuyGoodsHero, CurrentHeroType);
    }

    public void RefreshHeroList(CharacterType characterType)
    {
        // The setter switches between preview and gatcha before the panels receive the new
        // character's data.
        CurrentCharacterType = characterType;
        UpdateHeroInfo(CurrentCharacterType);
        UpdatePreview(characterType);
        UpdateGatcha(CurrentCharacterType);
    }

    void UpdatePreview(CharacterType characterType)
    {
        _uiGatchaPreview.SetPreview(characterType);
    }

    void UpdateGatcha(CharacterType characterType)
    {
        // Characters without gatcha data, for example before the list loads, are skipped here
        // rather than throwing.
        if (_gatchaInfoDic.ContainsKey(characterType))
        {
            _uiGatcha.SetGatcha(_gatchaInfoDic[characterType], true);
        }


    }

    void UpdateHeroInfo(CharacterType characterType)
    {
        _uiHeroInfo.SetInfo(characterType);
        _uiMission.SetMissions(characterType);
    }

    void OnSelectBuyHero(CharacterType characterType)
    {
        // Selects the hero, then finds the goods entry whose GoodsName equals the character enum
        // name. The last match wins, and the index is only written to the log.
        int goodsIndex = 0;
        SelectCurrentHero(characterType);
        Debug.Log(characterType);
        GoodsInfo goodsinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        IEnumerator enumerator = goodsinfo.GetGoodsEnumeratorList();
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)enumerator.Current;
            if (goodsUnitInfo.GoodsName == characterType.ToString())
            {
                goodsIndex = goodsUnitInfo.GoodsIndex;
                Debug.Log(goodsIndex);
            }
        }
        Debug.Log(goodsIndex);
    }

    public bool GetHeroPurchars()
    {
        // Asks the list whether CurrentCharacterType is marked as purchased.
        bool heroPurchased = _uiHeroList.GetHeroIsPurchased(CurrentCharacterType);
        return heroPurchased;
    }
    public void SelectCurrentHero(CharacterType characterType)
    {
        CurrentCharacterType = characterType;
        UpdateHeroInfo(CurrentCharacterType);
        UpdatePreview(CurrentCharacterType);
        UpdateGatcha(CurrentCharacterType);
        // Unlike RefreshHeroList, this also highlights the character's unit in the list.
        UpdateSelectHeroInfo(CurrentCharacterType);
    }

    void UpdateSelectHeroInfo(CharacterType characterType)
    {
        _uiHeroList.SelectHeroListUnitFromMainLobby(characterType);
    }



    private void MyDeckSetting()
    {
        Popup_NewChangeHeroDeck_param param = new Popup_NewChangeHeroDeck_param();
        // The deck change popup calls back either to save or, for a chosen buyable character, to
        // reset the deck and select that character.
        param.Value1_Save = MyDeckSettingSave;
        param.Value2_BuyAbled = MyDeckSettingBuyAbled;
        PopupInfo popupInfo = new PopupInfo(POPUPTYPE.HERO_DECKCHANGE, param);
        PopupManager.Instance.ShowPopup(popupInfo);
    }



    private void MyDeckSettingSave()
    {
        MyUIMainLobby.Instance.ReSetDeckInfo();
    }

    private void MyDeckSettingBuyAbled(CharacterType _CharacterType)
    {
        MyUIMainLobby.Instance.ReSetDeckInfo();
        SelectCurrentHero(_CharacterType);
    }

    /// <summary>
    /// デッキ情報のパッチをあてる処理
    /// </summary>
    private void CallBackDeckPatch()
    {
        // Stores a marker under a fixed key, with the key itself as the value.
        SaveManager.SetString("DeckPatch_2.0.8", "DeckPatch_2.0.8");

        Debug.Log("FailedCallBackDeckPatch");
    }

    private void CallBackDeckPatchFailed()
    {
        Debug.Log("Failed CallBackDeckPatchFailed");
    }

    private void UpdateBuyHeroStoreDeckInfo(HeroType _CurrentDeckHeroType)
    {
        DeckListInfo deckListInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo;
        // Goes through the deck dictionary, whose keys are HeroType values, and then logs the
        // given type.
        IEnumerator enumerator = deckListInfo.GetDeckInfoDicEnumerator();

        while (enumerator.MoveNext())
        {
            KeyValuePair<HeroType, DeckInfo> dicPair = (KeyValuePair<HeroType, DeckInfo>)enumerator.Current;
        }

        Debug.Log("_CurrentDeckHeroType : " + _CurrentDeckHeroType);

    }

    bool CheckFirstGatcha()
    {
        // Returns true when there is no data for the current character, or when all ten slot
        // indices are 0. Any non-zero index makes it false.
        bool _isFirstCheck = true;
        PlayHeroData _playHeroData = null;
        if (_gatchaInfoDic.TryGetValue(CurrentCharacterType, out _playHeroData))
        {
            if(_playHeroData.GatchaKeepHeroIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaKeepInvincibleIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaKeepMagneticIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaMoreCoinIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaMostCoinIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaObstacleCoinIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaObstacleSAIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaRunDeathIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaSAGaugeChargeIndex != 0)
            {
                _isFirstCheck = false;
            }
            if (_playHeroData.GatchaSAGaugeHeroIndex != 0)
            {
                _isFirstCheck = false;
            }

            if(!_isFirstCheck)
            {
                // Before the result is false, the current data is stored under "OldCharInfoData_"
                // plus the enum name. A character named X uses the key OldCharInfoData_X.
                MyApplication.Instance.InfoManager.SetInfo("OldCharInfoData_" + CurrentCharacterType, _playHeroData);
            }
        }

        return _isFirstCheck;
    }
    #endregion
    #region プログレスバーのオンオフ
    public void MyHeroStoreStartProgress()
    {
        PopupManager.Instance.StartProgress();
    }
    public void MyHeroStoreEndProgress()
    {
        PopupManager.Instance.EndProgress();
    }
    #endregion

    #region Event

    public void SetEventTimerOnComplete()     //Event時間切れ時ガチャ表示
    {
        // Tells the gatcha panel the event has ended and hides the timer label.
        _uiGatcha.EventTimerOnComplete();
        _EventGatchaTimerLabel.enabled = false;
    }
    public void EventGatchaTimerLabelDisable()
    {
        _EventGatchaTimerLabel.enabled = false;
    }

    public void SetEventTimerOnAlive()
    {
        _EventGatchaTimerLabel.enabled = true;
        MyEventUnit _EventUnit = MyApplication.Instance.MyEventManager.GetEvent(MyEventType.Type3);
        // The remaining seconds of the Type3 event are truncated to int before formatting. At zero
        // or below the label is hidden, but its text is still set.
        string LabelString = RemainTime((int)_EventUnit._nextEventSec);
        if( (int)_EventUnit._nextEventSec <= 0)
        {
            _EventGatchaTimerLabel.enabled = false;
        }
        _EventGatchaTimerLabel.text = LabelString;
    }
    private string RemainTime(int sec)
    {
        // Minutes are rounded up by adding 1. For example, 3725 seconds gives hour 1 and minute
        // 2+1, shown as 1 and 3.
        string RemainTimes = null;
        if (sec >= 3600) {//1時間以上
            int _hour = (sec/3600);         //時間出す
            int _min = ((sec % 3600) / 60); //分

            RemainTimes = string.Format(_GatchaTimerStringFormat, _hour, _min + 1);
        }
        else if(sec >= 60){ //1分以上
            // For example, 150 seconds gives 0 and 3, and anything below 60, including 0, gives 0
            // and 1.
            int _min = (sec / 60);   //分
            RemainTimes = string.Format(_GatchaTimerStringFormat, 0, _min + 1);
        }else {
            RemainTimes = string.Format(_GatchaTimerStringFormat, 0, 1);
        }
        return RemainTimes;
    }
    /// <summary>
    /// Takes minutes with no rounding. For example, 125 gives 2 and 5, and 45 gives 0 and 45.
    /// </summary>
    private string RemainTimeEvent(int min)
    {
        string RemainTimes = null;
        if (min >= 60) {//1時間以上
            int _hour = (min / 60);         //時間出す

            int _min = (min % 60); //分
            RemainTimes = string.Format(_GatchaTimerStringFormat2, _hour, _min);
        }
        else{ //1時間未満
            int _min = (min % 60); //分

            RemainTimes = string.Format(_GatchaTimerStringFormat2, 0, _min);
        }
        return RemainTimes;
    }
    public CharacterType GetEventBuyAbleCharacterType()
    {
        // Uses the list's parameterless GetHeroIsPurchased overload, which returns a character
        // type.
        return _uiHeroList.GetHeroIsPurchased();
    }

    private void CheckSceneEvents()
    {
    }

    #endregion
}
