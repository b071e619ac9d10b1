/*
 * Runs the main lobby screen. On start it queues event popups, loads shield and deck data through
 * callbacks, shows the social login or invite button, and starts friend refreshes. A friend
 * refresh is a chain of callbacks: fetch the friend list from one of two servers, delete friends
 * who are no longer social friends, fetch friend scores, then rebuild the ranking list in a
 * coroutine that spreads the work over frames. The flags _refreshListWorking and _updateListState
 * stop overlapping timer refreshes and overlapping ranking rebuilds. The static _instance is set
 * in Awake and cleared in OnDestroy, so late network callbacks can tell that the lobby is gone.
 */
using Assets.Scripts.Notifications;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyUIMainLobby : MyUIRoot
{
    /// <summary>
    /// State of the social login flow; in this class only SocialLoginFinished assigns it, setting
    /// it to Finished.
    /// </summary>
    public enum LoginState
    {
        None,
        Pending,
        Finished,
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the network callbacks check it for null before
    /// touching UI.
    /// </summary>
    private static MyUIMainLobby _instance;

    [SerializeField] private MyUIMainLobbyHeroDeck _uiMyHeroDeck;

    LoginState _socialLoginState = LoginState.None;

	#region UI Main Lobby 
	[SerializeField] private MyUIMainLobbyHeroList _uiHeroList;
	[SerializeField] private MyUIMainLobbyRanking _uiRanking;
	[SerializeField] private MyUIMainLobbyShieldCharacter _uiShieldCharacter;
	[SerializeField] private MyUIMainLobbyGift _uiGift;
    [SerializeField] private UILabel txt_FriendInvite;
    public GameObject SocialLoginButton;
    public GameObject SocialInviteButton;
    public UILabel SocialLoginButtonLabel;

	/// <summary>
	/// Name of the clip that OnPlay starts; _audioObject holds the playing instance, or null when
	/// nothing has been started or OnStop has run.
	/// </summary>
	[SerializeField] private string _audioChnageSwipeName;
	private AudioObject _audioObject = null;
	#endregion

	#region Event 관련
	[SerializeField] private MyNGUIGrid _event_position_grid;
	[SerializeField] private GameObject _event_PlayDistance;
	[SerializeField] private GameObject _event_TG_HeroToken;
	[SerializeField] private GameObject _event_TG_Gacha;
	#endregion
	
	#region 배너
	[SerializeField] private UIDraggableCameraForMainLobby _uiDraggableCamera;
	[SerializeField] private GameObject _banner_invite;
    
	private long _FriendListResetTimer;
    #endregion
 
    static Action<bool> jd;

    /// <summary>
    /// The hero currently selected in the lobby; the start and store buttons copy it into the ready
    /// lobby and the hero store.
    /// </summary>
    CharacterType _CurrentCharacterType;
    public CharacterType CurrentCharacterType
    {
        get { return _CurrentCharacterType; }
        set { _CurrentCharacterType = value; }
    }

    /// <summary>
    /// True while the updateRankingInfo coroutine runs; UpdateRankingInfo ignores calls until it
    /// resets.
    /// </summary>
    bool _updateListState = false;
    /// <summary>
    /// True from RefreshAllFriendInfo(bool) until the chain ends in list failure, score success or
    /// score failure; while it is set, the timer overload does nothing.
    /// </summary>
    bool _refreshListWorking = false;
    public bool RefreshListWorking
    {
        get { return _refreshListWorking; }
    }

    /// <summary>
    /// Keeps the resetInviteList argument across the network round trip so
    /// Refresh_ReceiveFriendListComplete can read it.
    /// </summary>
    bool _resetInviteList = false;
    /// <summary>
    /// Minimum number of minutes between timer-driven refreshes, compared against sendRefreshTime.
    /// </summary>
    int totalMinutes = 10;

    /// <summary>
    /// Starts at construction time and is updated only by the timer path, so the first timer-driven
    /// request goes out about ten minutes after the lobby is created; OnApplicationPause also reads
    /// it.
    /// </summary>
    DateTime sendRefreshTime = DateTime.Now;

    /// <summary>
    /// Delay in seconds before the forced refresh on resume, and the number of minutes after which
    /// friend data counts as stale on resume.
    /// </summary>
    public const float FRIEND_REFRESH_RESUME_DELAY = 0.1f;
    public const int FRIEND_STALENESS_THRESHOLD = 15;

    //=========================================================================
    #region Startup
    //=========================================================================

    public static MyUIMainLobby Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Sets the singleton in Awake, so other objects can reach Instance from their own Start.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

	void Start ()
    {

        // Default selection until the hero list or deck callbacks choose a hero.
        CurrentCharacterType = CharacterType.WinterSoldier;

        UpdateEventInfo();

        // Both loaders take callbacks; the results arrive in UpdateMainLobbyShieldListInfo and
        // UpdateHeroMainLobbyDeckInfo.
        MyApplication.Instance.UserInfoManager.GetShieldListInfo(UpdateMainLobbyShieldListInfo);

        MyApplication.Instance.UserInfoManager.GetHeroMainlobbyDeckInfo(UpdateHeroMainLobbyDeckInfo);

        UpdateSocialLoginButton();

        // Immediate refresh without an invite reset; the call returns at once if social login has
        // not completed.
        RefreshAllFriendInfo(false);
        // Calls RefreshAllFriendInfo by name every 10 seconds, starting after 10 seconds.
        InvokeRepeating("RefreshAllFriendInfo", 10.0f, 10.0f);

        // 업적 체크
        AchievementManager.Instance.CheckAchievements();

        // TaldaTix Wallet Balance
        SendWalletBalanceAnalytics();

    }

    /// <summary>
    /// Stores the choice as the string "true" or "false" under PUSHMODE, then schedules the
    /// comeback notification or clears pending ones.
    /// </summary>
    void setPushNotifications(bool option)
    {
        if (option == true)
        {
            SaveManager.SetString("PUSHMODE", "true");

            NotificationController.Instance.scheduleComeBackNotification();
        }
        else
        {
            SaveManager.SetString("PUSHMODE", "false");

			NotificationController.Instance.clearPendingNotifications ();
        }
    }

    /// <summary>
    /// Shows exactly one of the login and invite buttons, based on whether social login completed;
    /// the null checks let either button be unassigned.
    /// </summary>
    void UpdateSocialLoginButton()
    {
        if (AndroidMng.Instance().SocialLoginComplete)
        {
            if (SocialLoginButton != null)
                SocialLoginButton.SetActive(false);
            if (SocialInviteButton != null)
                SocialInviteButton.SetActive(true);
        }
        else
        {
            if (SocialLoginButton != null)
                SocialLoginButton.SetActive(true);
            if (SocialInviteButton != null)
                SocialInviteButton.SetActive(false);
        }
    }

    //=========================================================================
    #region LoadServerData
    //=========================================================================

    public void OnApplicationPause(bool pause)
    {
        // Only on resume (pause false): if the last timer refresh is at least 15 minutes old, a
        // forced refresh runs after 0.1 s. For example, a refresh 16 minutes ago triggers it and
        // one 14 minutes ago does not.
        if (pause == false)
        {
            if ((DateTime.Now - sendRefreshTime).TotalMinutes >= FRIEND_STALENESS_THRESHOLD)
            {
                Invoke("ForceFriendRefresh", FRIEND_REFRESH_RESUME_DELAY);
            }
        }
    }

    /// <summary>
    /// Rebuilds the deck UI from the received deck info, then runs a one-time deck patch guarded by
    /// a SaveManager key.
    /// </summary>
    void UpdateHeroMainLobbyDeckInfo(DeckListInfo deckListInfo)
    {
        // Cleared first so that decks missing from the new data do not stay in the UI.
        _uiMyHeroDeck._deckInfoDic.Clear();

        IEnumerator enumerator = deckListInfo.GetDeckInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<HeroType, DeckInfo> kvp = (KeyValuePair<HeroType, DeckInfo>)enumerator.Current;
            _uiMyHeroDeck.BuildDeckListInfo(kvp.Key, kvp.Value);
        }

		string DeckPatch = SaveManager.GetString("DeckPatch_2.0.8");
        // An empty key means the patch has not succeeded yet. The key is written only in the
        // success callback, so after a failure the patch runs again the next time this method
        // runs.
        if (string.IsNullOrEmpty(DeckPatch))
        {
            _uiMyHeroDeck.UpdateDeckPatch();

            Debug.Log("DeckPatch_2.0.8 Start");
            MyApplication.Instance.UserInfoManager.SetHeroDeckListInfo(() =>
            {
                CallBackDeckPatch();
            }, () =>
            {
                CallBackDeckPatchFailed();
            });
        }
    }
    
    void CallBackDeckPatch()
    {
		// Marks the patch as done so later runs skip it, then rebuilds the deck UI from the
		// patched data.
		SaveManager.SetString("DeckPatch_2.0.8", "DeckPatch_2.0.8");

        Debug.Log("FailedCallBackDeckPatch");
        ReSetDeckInfo();
    }

    void CallBackDeckPatchFailed()
    {
        Debug.Log("Failed CallBackDeckPatchFailed");
    }

    /// <summary>
    /// Same rebuild as in UpdateHeroMainLobbyDeckInfo, but it reads the cached user info instead of
    /// a callback argument; the deck popup callbacks use it.
    /// </summary>
    public void ReSetDeckInfo()
    {
        DeckListInfo deckListInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo;

        _uiMyHeroDeck._deckInfoDic.Clear();

        IEnumerator enumerator = deckListInfo.GetDeckInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<HeroType, DeckInfo> kvp = (KeyValuePair<HeroType, DeckInfo>)enumerator.Current;
            _uiMyHeroDeck.BuildDeckListInfo(kvp.Key, kvp.Value);
        }
    }

    /// <summary>
    /// Opens the deck change popup. Saving rebuilds the deck UI; the buy option rebuilds it and
    /// opens the hero store on the given hero.
    /// </summary>
    void MyDeckSetting()
    {
        Popup_NewChangeHeroDeck_param param = new Popup_NewChangeHeroDeck_param();
        param.Value1_Save = (MyDeckSettingSave);
        param.Value2_BuyAbled = (MyDeckSettingBuyAbled);

        PopupInfo info = new PopupInfo(POPUPTYPE.HERO_DECKCHANGE, param);
        PopupManager.Instance.ShowPopup(info);
    }

    void MyDeckSettingSave()
    {
        ReSetDeckInfo();
    }

    void MyDeckSettingBuyAbled(CharacterType _CharacterType)
    {
        ReSetDeckInfo();
        OnSelectHero(_CharacterType);
    }

    void MyDeckSettingCallBackSaveFailed()
    {
        Debug.Log("Failed MyDeckSettingCallBackSaveFailed");
    }

    /// <summary>
    /// Invoke target from OnApplicationPause; it passes true so the invite list is reinitialized,
    /// and it leaves sendRefreshTime unchanged.
    /// </summary>
    void ForceFriendRefresh()
    {
        RefreshAllFriendInfo(true);
    }

    /// <summary>
    /// Timer path. It does nothing while a chain is running, and otherwise only once totalMinutes
    /// have passed. With 10 minutes, a last refresh 9.5 minutes ago is skipped and one 10 minutes
    /// ago starts a new refresh.
    /// </summary>
    public void RefreshAllFriendInfo()
    {
        if (_refreshListWorking)
        {
            // Avoid spamming network requests for friend information.
            return;
        }

        if ((DateTime.Now - sendRefreshTime).TotalMinutes >= totalMinutes)
        {
            Debug.Log("RefreshAllFriendInfo BY Timer");
            // The timestamp is reset before the request, so a failed request still waits a full
            // interval before the next try.
            sendRefreshTime = DateTime.Now;

            RefreshAllFriendInfo(false);

        }
    }

    /// <summary>
    /// Starts the refresh chain. The working flag is set first and cleared again if there is no
    /// social login. Friendlistprotocol 0 uses the game server and any other value uses the
    /// auxiliary server; both use the same callbacks.
    /// </summary>
    public void RefreshAllFriendInfo(bool resetInviteList)
    {
        _resetInviteList = resetInviteList;
        _refreshListWorking = true;

        if (AndroidMng.Instance().SocialLoginComplete == false)
        {
            Debug.Log("Skipping lobby friend refresh. No social login.");
            _refreshListWorking = false;
            return;
        }
        
        Debug.Log("RefreshAllFriendInfo -> SendFriendList");


        if (MyApplication.Instance.NetworkManager.Friendlistprotocol == 0)
        {
            Debug.Log("Getting friend list from game server.");
            MyApplication.Instance.NetworkManager.Net_FriendList(
                Refresh_ReceiveFriendListComplete,
                Refresh_ReceiveFriendListFailed);
        }
        else
        {
            Debug.Log("Getting friend list from auxiliary data server.");
            NetworkMain.Instance().SendProcGetFriendList(
                Refresh_ReceiveFriendListComplete,
                Refresh_ReceiveFriendListFailed);
        }
    }

    /// <summary>
    /// Continues the chain: stale friends are deleted, then AfterDeletingFriends fetches scores.
    /// DeleteFriendInfo may finish through a network callback, so the invite reset below can run
    /// before scores are requested.
    /// </summary>
    void Refresh_ReceiveFriendListComplete()
    {
        if (_instance == null)
        {
            Debug.LogWarning("Refresh_ReceiveFriendListComplete - null instance.");
            return;
        }
        
        Debug.Log("RefreshAllFriendInfo -> Net_FriendList -> Success -> DeleteFriendInfo");
        DeleteFriendInfo(AfterDeletingFriends);
        

        if (_resetInviteList)
        {
            FriendsInvite.Instance.InviteInfoDataInit(_resetInviteList);
        }
    }

    void AfterDeletingFriends()
    {
        Debug.Log("RefreshAllFriendInfo -> Net_FriendList -> Success -> DeleteFriendInfo -> SendProcGetFriendScore ");
        NetworkMain.Instance().SendProcGetFriendScore(SocialScoreSuccess, SocialScoreFailure);
    }

    /// <summary>
    /// Ends the chain on failure; clearing the flag lets a later timer tick retry.
    /// </summary>
    void Refresh_ReceiveFriendListFailed()
    {
        if (_instance == null)
        {
            Debug.LogWarning("Refresh_ReceiveFriendListFailed is null");
            return;
        }

        Debug.Log("RefreshAllFriendInfo -> Net_FriendList -> Failed");
        _refreshListWorking = false;
    }

    /// <summary>
    /// Clearing the singleton makes callbacks that arrive later return early instead of touching
    /// destroyed UI.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }
    #endregion

    //=========================================================================
    #region UGUI Event Callback
    //=========================================================================
    public void InitRankListCameraPosition()
    {
        _uiRanking.InitDraggleCamera();
    }
    /// <summary>
    /// The deck holds at most 4 heroes, so unSelectedCount is 4 minus the deck size. An empty deck
    /// gives 4 and shows a popup whose OK button opens deck setting; a deck of 1 gives 3 and goes
    /// on to the ready lobby.
    /// </summary>
    void OnBtnStartGame(GameObject btnObj)
	{
        var DeckInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo;
        int unSelectedCount = 4 - DeckInfo.sizeOfDeck();
        Debug.Log(" unSelectedCount is: " + unSelectedCount);


        if (unSelectedCount == 4)
        {
            Popup_OK_param param = new Popup_OK_param();
            param._contents = DataManager.GetStringMapData(9097).Data;
            param.Value1_del = MyDeckSetting;

            PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
            PopupManager.Instance.ShowPopup(info);
        }
        else
        {
            LogManager.Log(LogLevel.temp, "OnBtnStartGame");
            MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_Ready", string.Empty, string.Empty);

            // The selected hero is copied before the ready lobby is shown, and the root name is
            // recorded in InfoManager.
            MyUIReadyLobby.Instance.CurrentCharacterType = CurrentCharacterType;
            MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIReadyLobby");
            MyUICommon.Instance.ShowUIRoot(MyUIReadyLobby.Instance);
        }
    }

	void OnBtnHeroStore(GameObject btnObj)
	{
        LogManager.Log(LogLevel.temp, "OnBtnHeroStore");

        MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_HeroShop", string.Empty, string.Empty);

        MyUIHeroStore.Instance.SelectCurrentHero(CurrentCharacterType);
        MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIHeroStore");
        MyUICommon.Instance.ShowUIRoot(MyUIHeroStore.Instance);
	}

    /// <summary>
    /// Resets any earlier login and hides the button so it can't be pressed again while the login
    /// is pending; SocialLoginFinished decides which button reappears.
    /// </summary>
    void OnBtnSocialLogin(GameObject button)
    {
        Debug.Log("Social Login Button Press");

        AndroidMng.Instance().ResetSocialLogin();

        if (SocialLoginButton != null)
        {
            SocialLoginButton.SetActive(false);
        }

        AndroidMng.Instance().LoginSocial(SocialLoginFinished);
    }

    void SocialLoginFinished()
    {
        _socialLoginState = LoginState.Finished;
        Debug.Log("Social Login Finished");

        if (AndroidMng.Instance().SocialLoginComplete)
        {
            // 성공
            if (SocialLoginButton != null)
            {
                SocialLoginButton.SetActive(false);
            }

            if (SocialInviteButton != null)
                SocialInviteButton.SetActive(true);

            // Only a successful login moves the application start-init state to UnityCI.
            MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
        }
        else
        {
            // 실패
            if (SocialLoginButton != null)
            {
                SocialLoginButton.SetActive(true);
            }
            if (SocialInviteButton != null)
                SocialInviteButton.SetActive(false);
        }
    }

    /// <summary>
    /// Adds an OK popup with the localized login-failure text to the popup queue and shows the next
    /// queued popup.
    /// </summary>
    void ShowFacebookLoginFailure()
    {
        Popup_OK_param param = new Popup_OK_param();
        param._contents = Localization.Localize("MESSAGE_FACEBOOK_LOGIN_FAILURE");

        PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
    }

    void OnBtnChangeShieldCharacter(GameObject btnObj)
    {
        MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_ChangeShield", string.Empty, string.Empty);

        MyUIMainLobbyShieldCharacter.Instance.ChangeSieldCharacter();

		LogManager.Log(LogLevel.temp, "OnBtnChangeShieldCharacter");
    }

    void OnBtnAddFriend(GameObject btnObj)
    {
        LogManager.Log(LogLevel.temp, "OnBtnAddFriend");
        FriendsInvite.Instance.ShowInvite();
    }

    void OnBtnGift(GameObject btnObj)
    {
        LogManager.Log(LogLevel.temp, "OnBtnGift");
        FriendsGift.Instance.ShowGift();
    }

    /// <summary>
    /// These ranking-row handlers only forward a state change to the row widget they receive.
    /// </summary>
    void OnBtnTurnOnGiftReceiveState(MyUIMainLobbyRankingUnitMe uiUnit)
    {
        uiUnit.TurnOnState();
    }

    void OnBtnTurnOffGiftReceiveState(MyUIMainLobbyRankingUnitMe uiUnit)
    {
        uiUnit.TurnOffState();
    }

    void OnBtnSendGift(MyUIMainLobbyRankingUnitFriend uiUnit)
    {

        uiUnit.SetStateSent();
    }

    /// <summary>
    /// Selects the hero and switches the screen to the hero store focused on it.
    /// </summary>
    void OnSelectHero(CharacterType uiSelectHeroType )
    {
        CurrentCharacterType = uiSelectHeroType;

        MyUIHeroStore.Instance.SelectCurrentHero(CurrentCharacterType);

        MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIHeroStore");

        MyUICommon.Instance.ShowUIRoot(MyUIHeroStore.Instance);

        LogManager.Log(LogLevel.temp, "uiSelectHeroType : " + uiSelectHeroType);

    }

    #endregion
    /// <summary>
    /// Selects a hero without leaving the lobby: the swipe sound plays only if it is not already
    /// playing, so quick selections do not stack, and both the store and the lobby list are
    /// updated.
    /// </summary>
    void SendSelectHeroIdx(CharacterType characterType)
    {
        Debug.Log(characterType);

        Debug.Log( IsPlaying() );
        if (!IsPlaying())
        {
            OnPlay();
        }

        CurrentCharacterType = characterType;
        MyUIHeroStore.Instance.SelectCurrentHero(CurrentCharacterType);
        
        UpdateSelectHeroInfo(characterType);
    }

    /// <summary>
    /// Collects the Wid, as a string, of every friend except the player whose ProviderUid matches
    /// no social friend. With nothing to remove, onComplete runs at once; otherwise it runs after
    /// the delete request whether it succeeds or fails, so the chain always continues to the score
    /// fetch.
    /// </summary>
    void DeleteFriendInfo(Action onComplete)
    {
        
        List<string> _friendsToRemove = new List<string>();

        FriendInfo pFriendInfo = MyApplication.Instance.UserInfoManager.GetFriendInfo();
        IEnumerator friendEnumerator = pFriendInfo.GetUnitInfosEnumerator();
        List<SocialFriend> socialFriends = MyApplication.Instance.UserInfoManager.GetSocialFriends();
        while (friendEnumerator.MoveNext())
        {
            FriendUnitInfo pRank = (FriendUnitInfo) friendEnumerator.Current;

            if (pRank.Wid == MyApplication.Instance.UserInfoManager.GetUserInfo().Wid)
            {
                // 나는 삭제 대상이 아니다.
                continue;
            }

            if (ShouldRemoveFriend(pRank, socialFriends))
            {
                _friendsToRemove.Add(pRank.Wid.ToString());
            }
        }

        if (_friendsToRemove.Count == 0)
        {
            onComplete();
            return;
        }

        Debug.Log("DeleteFriendInfo : Net_DelFriend()");
        MyApplication.Instance.NetworkManager.Net_DelFriend(_friendsToRemove,
                                                            () => {
                                                                Debug.Log("DeleteFriendInfo : Net_DelFriend : Complete");
                                                                onComplete();
                                                            },
                                                            () => {
                                                                Debug.Log("DeleteFriendInfo : Net_DelFriend : Failed");
                                                                onComplete();
                                                            });

    }

    /// <summary>
    /// Returns true when no social friend's MatchIdentifier accepts the friend's ProviderUid; with
    /// an empty social list every friend qualifies.
    /// </summary>
    public bool ShouldRemoveFriend(FriendUnitInfo friend, List<SocialFriend> socialFriends)
    {
        bool doWeShareApp = socialFriends.Exists((SocialFriend soc) => {
            return soc.MatchIdentifier( friend.ProviderUid );
        });

        return ! doWeShareApp;
    }

    /// <summary>
    /// Starts the ranking rebuild and then clears the working flag; the coroutine keeps its own
    /// guard, _updateListState.
    /// </summary>
    void SocialScoreSuccess()
    {
        if (_instance == null)
        {
            Debug.LogError("Instance was null during SocialScoreSuccess.");
            return;
        }

        UpdateRankingInfo();
        _refreshListWorking = false;
    }

    void SocialScoreFailure()
    {
        _refreshListWorking = false;
    }

    void FailedKaKaoFriendList()
    {
        _refreshListWorking = false;
    }

    /// <summary>
    /// A call made while a rebuild is still running is dropped, not queued.
    /// </summary>
    public void UpdateRankingInfo()
    {
        if (_instance == null)
        {
            Debug.LogWarning("UpdateRankingInfo _instance == null");
            return;
        }

        if (_updateListState)
        {
            Debug.Log("Cannot perform UpdateRankingInfo while a previous update is still underway.");
            return;
        }

        Debug.Log("UpdateRankingInfo Coroutine");
        
        StartCoroutine(updateRankingInfo());
    }

    /// <summary>
    /// Builds and sorts the rank data, clears the UI, then adds one row per frame. A row that
    /// throws is logged and skipped, and i grows only on success, so row indexes stay contiguous.
    /// Rows are then padded to 5 with invisible dummies: 3 real rows get dummies at indexes 3 and
    /// 4, and 7 rows get none.
    /// </summary>
    IEnumerator updateRankingInfo()
    {
        _updateListState = true;

        MyApplication.Instance.NetworkManager.CreateFriendRankInfo();

        MyApplication.Instance.UserInfoManager.SetRankSortingData();
        RankingInfo rankingInfo = MyApplication.Instance.UserInfoManager.GetRankingSortInfo();

        _uiRanking.SetRankingRemainTime(rankingInfo.RemainTime);
        _uiRanking.ClearRankingUnits();

        IEnumerator enumerator = rankingInfo.GetUnitInfosEnumerator();
        int i = 0;
        while (enumerator.MoveNext())
        {
            Debug.Log(string.Format("Ranking unit at '{0}'.", i));
            RankingUnitInfo unitInfo = (RankingUnitInfo)enumerator.Current;
            bool isMe = unitInfo.Wid == MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;

            try
            {
                Debug.Log("UpdateRankingInfo Add Ranking Unit " + unitInfo.NickName);

                unitInfo.Blocked = AndroidMng.Instance().GetBlocked(unitInfo.ProviderUid);
                
                _uiRanking.AddRankingUnit(unitInfo, i);
                ++i;
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("Problem adding ranking unit: {0}", e));
            }

            // Waits one frame per unit so a long friend list does not stall a single frame.
            yield return 0;
        }

        // Fill blank units for lowest friend ranks.
        while (i < 5)
        {
            _uiRanking.AddRankingUnitAlphaZeroDummy(i);
            ++i;
        }
        
        // Lays out the rows once, after all real and dummy rows are added.
        _uiRanking.Reposition();

        _updateListState = false;
    }

    /// <summary>
    /// Requests the full hero list (HeroType.none); the result goes to UpdateMainLobbyHeroListInfo,
    /// which resets the selection to the default hero.
    /// </summary>
    public void UpdateLobbyHeroListInfo()
    {

        if (_instance == null)
        {
            Debug.LogWarning("UpdateLobbyHeroListInfo");
            return;
        }

        MyApplication.Instance.UserInfoManager.GetHeroListInfo(UpdateMainLobbyHeroListInfo, HeroType.none);

    }

    /// <summary>
    /// 히어로 상점에서 영웅 콜렉션을 이미 다 오픈해서 현재 히어로 정보를 가지고 있으면 바로 로비 갱신
    /// </summary>
    public void UpdateLobbyHeroListInfoFromHeroStore()
    {

        if (_instance == null)
        {
            Debug.LogWarning("UpdateLobbyHeroListInfoFromHeroStore");
            return;
        }

        // Uses the variant callback that keeps the current selection instead of resetting it.
        MyApplication.Instance.UserInfoManager.GetHeroListInfo(UpdateMainLobbyHeroListInfoFromHeroStore, HeroType.none);

    }

    public void UpdateFriendInfo(FriendInfo friendInfo)
    {
    }
    #endregion

    //=========================================================================
    #region Event
    //=========================================================================
    void UpdateEventInfo()
    {
        // Queues popups in order: free-coin message, last week's rank, then the check-in popup
        // inside the callback, followed by the daily event. ShowPopupNext runs only in that
        // callback, so the queue is shown after the check-in decision.
        if (string.IsNullOrEmpty(MyApplication.Instance.UserInfoManager.GetUserInfo().FreeCoinEventMsg) == false)
        {
            Popup_OK_param param = new Popup_OK_param();
            param._contents = MyApplication.Instance.UserInfoManager.GetUserInfo().FreeCoinEventMsg;

            PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
            PopupManager.Instance.Add(info);

            // Cleared after queuing, so the message is not queued again the next time this runs.
            MyApplication.Instance.UserInfoManager.GetUserInfo().FreeCoinEventMsg = string.Empty;
        }

        MyApplication.Instance.UserInfoManager.GetGameEventInfo().ShowPopup_LaskWeekRank();
        MyApplication.Instance.UserInfoManager.GetGameEventInfo().ShowPopup_CheckInEvent((bool _show) =>
        {
            if (_show)
            {
                Popup_Event_CheckIn_param param = new Popup_Event_CheckIn_param();
                PopupInfo info = new PopupInfo(POPUPTYPE.EVENT_CHECKIN, param);
                PopupManager.Instance.Add(info);
            }
            MyApplication.Instance.UserInfoManager.GetGameEventInfo().ShowPopup_DailyEvent();
            PopupManager.Instance.ShowPopupNext();
        });

        // Any nonzero DailyCrystal counts as received; the event reports a fixed value of 1
        // together with the current Cash.
        bool isGetDailyCrystal = (0 != MyApplication.Instance.UserInfoManager.GetUserInfo().DailyCrystal);
        if (isGetDailyCrystal)
        {
            UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
            int cash = userInfo.Cash;
            float value = 1;
            TaldaTix.itemInfo item = new TaldaTix.itemInfo("crystal", "1");
            MyApplication.Instance.SendDMOCurrencyAction("crystal", value, "reward", item, "consumable", cash, "daily");
        }

        // Removes the play-distance event object when the play event term check fails.
        if (MyApplication.Instance.UserInfoManager.GetGameEventInfo().CheckDate_playeventterm() == false)
        {
            Destroy(_event_PlayDistance);
        }

		// Lays out the event icons again after the possible removal; the null check lets the grid
		// be unassigned.
		if (_event_position_grid != null)
		{
	        _event_position_grid.repositionNow = true;
	        _event_position_grid.Reposition();
		}
    }

    /// <summary>
    /// Sends two balance events at startup, crystal from Cash and gold from GameMoney, each with an
    /// amount of 0 because nothing changed.
    /// </summary>
    private void SendWalletBalanceAnalytics()
    {

        UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();

        int gold = userInfo.GameMoney;
        float goldvalue = 0;
        int cash = userInfo.Cash;
        float cashvalue = 0;

        //TaldaTix Send Wallet Balance 
        TaldaTix.itemInfo item = new TaldaTix.itemInfo("crystal", "0");

        MyApplication.Instance.SendDMOCurrencyAction("crystal", cashvalue, "balance", item, "consumable", cash, "startup");
        TaldaTix.itemInfo item2 = new TaldaTix.itemInfo("gold", "0");
        MyApplication.Instance.SendDMOCurrencyAction("gold", goldvalue, "balance", item2, "consumable", gold, "startup");
    }

    /// <summary>
    /// Passes the mission distance to the play-distance popup and shows it through the popup queue.
    /// </summary>
    public void OnBtnEventDistance()
    {
        LogManager.Log(LogLevel.normal, "OnBtnEventDistance");

        Popup_Event_PlayDistance_param param = new Popup_Event_PlayDistance_param();

        MissionInfo missionInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo;
        param.Value1_param_distance = missionInfo.Distance;

        PopupInfo info = new PopupInfo(POPUPTYPE.EVENT_PLAYDISTANCE, param);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
    }
    #endregion

    //=========================================================================
    #region UI Update
    //=========================================================================

    public void UpdateMainLobbyHeroListInfo(MyUIHeroListInfoForLobby heroListInfo)
    {
        // Rebuilds the hero list, leaving out three specific character types, then resets the
        // selection to the default hero in both the lobby and the hero store.
        _uiHeroList.ClearHeroListUnits();

        IEnumerator enumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<CharacterType, HeroCharacterInfo> kvp = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator.Current;
            HeroCharacterInfo pInfo = kvp.Value;

            if (pInfo.HeroID == CharacterType.Agent || pInfo.HeroID == CharacterType.NickFury || pInfo.HeroID == CharacterType.MariaHill)
            {
                continue;
            }
            _uiHeroList.AddHeroListUnit(pInfo);
        }

        SelectCurrentHero(CharacterType.WinterSoldier);

        MyUIHeroStore.Instance.SelectCurrentHero(CharacterType.WinterSoldier);
    }

    /// <summary>
    /// 히어로 상점에서 몇몇 영웅들에 대한 내역을 이미 가지고 있으면 비효율을 줄이기 위한
    /// function
    /// </summary>
    /// <param name="heroListInfo"></param>
    public void UpdateMainLobbyHeroListInfoFromHeroStore(MyUIHeroListInfoForLobby heroListInfo)
    {
        // Same rebuild, but it keeps CurrentCharacterType and leaves the hero store's selection
        // unchanged.
        _uiHeroList.ClearHeroListUnits();

        IEnumerator enumerator = heroListInfo.GetHeroCharacterInfoDicEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<CharacterType, HeroCharacterInfo> kvp = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator.Current;
            HeroCharacterInfo pInfo = kvp.Value;

            if (pInfo.HeroID == CharacterType.Agent || pInfo.HeroID == CharacterType.NickFury || pInfo.HeroID == CharacterType.MariaHill)
            {
                continue;
            }
            _uiHeroList.AddHeroListUnit(pInfo);
        }

        SelectCurrentHero(CurrentCharacterType);

    }

    /// <summary>
    /// Drops the result if the lobby was destroyed before the callback arrived.
    /// </summary>
    public void UpdateMainLobbyShieldListInfo(MyUIShieldListInfoForLobby shiledListInfo)
    {
        if (_instance == null)
        {
            Debug.LogWarning("UpdateMainLobbyShieldListInfo");
            return;
        }

        _uiShieldCharacter.AddShiledFromMainLobby(shiledListInfo);
    }

	#region Update SelectHero
	/// <summary>
	/// Stores the hero and highlights it in the hero list.
	/// </summary>
	public void SelectCurrentHero(CharacterType characterType)
	{
		CurrentCharacterType = characterType;

		UpdateSelectHeroInfo(CurrentCharacterType);
	}

    /// <summary>
    /// Updates both the list's selected unit and its initial-selection state for the hero.
    /// </summary>
    private void UpdateSelectHeroInfo(CharacterType characterType)
    {
        _uiHeroList.SelectHeroListUnitFromHeroStore(characterType);
        _uiHeroList.initSelectHero(characterType);
    }
    #endregion
    #endregion
    //=========================================================================
    #region AudioControl
    //=========================================================================
    public void OnPlay()
	{
		// Keeps the returned handle so IsPlaying and OnStop can query and stop this clip.
		_audioObject = AudioController.Play(_audioChnageSwipeName, 1.0f, 0, 0);
    }
	public AudioObject AudioObject
	{
		get { return _audioObject; }
	}
    public void OnStop()
	{
		// Does nothing when no clip was started; the handle is cleared after stopping, so
		// IsPlaying returns false afterward.
		if( null == _audioObject )
			return;

		_audioObject.Stop();
		_audioObject = null;
	}

    public bool IsPlaying()
    {
        // With no handle it returns false; otherwise it asks the audio object itself.
        if (null == _audioObject)
            return false;

        return _audioObject.IsPlaying();
    }
    #endregion
}
