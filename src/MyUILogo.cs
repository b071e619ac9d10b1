/*
 * Drives the startup logo scene from device setup through server login to the first game scene.
 * Update runs the E_Frame state machine only while the network check passes and no failure popup
 * is open. LogoInit fills device and user info each frame and, once _webStartLatch is Ready,
 * starts the connection; WebLogin polls until every required login bit has arrived. The server
 * chain runs URL info, version check, ConnectServer start, friend info, notice popups, then the
 * base-info requests, with each completion handler ORing its bit into m_iLoingState or
 * m_iTCPState. Server failures are routed by connect type, and some retry with another
 * ConnectServer call.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class MyUILogo : MonoBehaviour
{
    /// <summary>
    /// Frame states for UpdateFrame; None stops all per-frame login work once BeginGame has been
    /// reached from WebLogin.
    /// </summary>
    public enum E_Frame
    {
        None = 0,
		LogoInit,
        WebLogin,
    }
    // for script variables
    public const int STRING_VERSION_MISMATCH_ANDROID = 5971;
    public const int STRING_VERSION_MISMATCH_IOS = 5972;
    public const int STRING_UPDATE_GO = 5103;
    public const int STRING_PLAY_ANYWAY_GO = 5104;
    public const int STRING_CONNECTION_PROBLEM = 5963; // "There was a problem connecting to the game service. Please contact customer support if this problem continues."
    [SerializeField]
    GameObject[] m_TitleCard;
    [SerializeField]
    Camera m_MainCamera;
    [SerializeField]
    GameObject m_LeaveCancelBnt;
    [SerializeField]
    GameObject m_LeavePopUp;
    [SerializeField]
    UILabel m_ConnectingDot;
    [SerializeField]
    UILabel m_ConnectingState;
    [SerializeField]
    Popup_WebView m_Notification_WebPopup;
    [SerializeField]
    Popup_NotificationAlert m_Notification_AlertPopup;
    [SerializeField]
    Transform parent;

    /// <summary>
    /// Shared by SetRect; because Rect is a struct, each returned value is a copy of this field's
    /// latest contents.
    /// </summary>
    Rect m_rtBtn = new Rect(0f, 0f, 0f, 0f);

    /// <summary>
    /// When set, LoadGetMember replaces any stored or newly generated member id with a fixed value
    /// before saving it.
    /// </summary>
    public bool UseClientRememberKid = false;
    bool m_bLeaveMember = false;
    /// <summary>
    /// Login step bitmask: bit 1 comes from the notices finishing, and bits 2 to 128 come from the
    /// base-info and recharge replies. UpdateLogin needs every bit in 223.
    /// </summary>
    int m_iLoingState = 0;
    /// <summary>
    /// Bit 1 is set when the friend-score step completes, either from the TCP reply or by skipping
    /// it when there is no social login.
    /// </summary>
    int m_iTCPState = 0;
    float m_fUpdateTime = 0f;
    string m_strLogoMsg = string.Empty;
    E_Frame m_eFrame;

    public float m_CITime = 1f;

    ConnectServer m_ConnectServer = new ConnectServer();
    ConnectFriendInfo m_ConnectFriendInfo = new ConnectFriendInfo();

    /// <summary>
    /// Lets SetWebServerConnect start only from Ready and keeps it from starting again while
    /// Executing.
    /// </summary>
    LatchState _webStartLatch;
    /// <summary>
    /// While true, Update skips UpdateFrame and BeginGame returns early, so no scene load happens
    /// behind the failure popup.
    /// </summary>
    bool _showingNetworkProblemPopup;

    void Awake()
    {
        m_MainCamera.aspect = (float)(16f / 9f);    // 送られる前に座標がみだれないように
    }
    void Start()
    {
        // Index 0 or 1 is used for screen widths 2048 or 1024, and index 2 or 3 for any other
        // width; the odd indexes are the Russian cards.
        if (LanguageSettings.Instance.getLanguage() == "Russian") {
            if (Screen.width == 2048 || Screen.width == 1024) {
                m_TitleCard[1].SetActive (true);
            } else {
                m_TitleCard[3].SetActive (true);
            }
        } else {
            if (Screen.width == 2048 || Screen.width == 1024) {
                m_TitleCard[0].SetActive (true);
            } else {
                m_TitleCard[2].SetActive (true);
            }
        }

		Time.timeScale = 1f;												// Play_userDataIgnitionでタイムスケールが変更されたままでロード処理されないようにここでリセットする

        m_bLeaveMember = false;
        DisableButtons();

        MyApplication.Instance.StartLogoScene = true;

		m_eFrame = E_Frame.LogoInit;

        // Starts the dot animation one second after Start and repeats it every second.
        InvokeRepeating("ConnectingDot", 1f, 1f);
    }
    
    int dotCount;

    void ConnectingDot()
    {
        dotCount++;
        m_ConnectingDot.text = string.Empty;
        // dotCount % 5 cycles the label through zero to four dots; for example, the fifth tick
        // shows none.
        for (int i = 0; i < dotCount % 5; i++)
        {
            m_ConnectingDot.text += ".";
        }
    }

    void Update()
    {
        // While the network check fails, no frame work runs; the state waits here and resumes
        // unchanged.
        if (!MyApplication.Instance.NetworkManager.CheckNetworkConnectState())
        {
            return;
        }

        if (_showingNetworkProblemPopup)
        {
            return;
        }

        UpdateFrame();
    }

    void UpdateFrame()
    {
        switch (m_eFrame)
        {
            case E_Frame.None:      // for enum E_Frame.
                return;
            case E_Frame.LogoInit:
                UpdateLogoInit();
                break;
            case E_Frame.WebLogin:      
                UpdateLogin();
                break;

        }
    }

    void UpdateLogoInit()
    {
		// Runs every frame while in LogoInit, so device and user info are rewritten until the
		// frame changes.
		SetDeviceInfo();
		SetUserInfo();

		if (_webStartLatch == LatchState.Ready)
		{
			// Marking Executing before the call keeps later frames from starting a second
			// connection.
			_webStartLatch = LatchState.Executing;

			SetWebServerConnect();
		}
    }

    void UpdateLogin()
    {
        if (!(m_bLeaveMember))
        {
            bool bTcp = false;
            // 223 is 1|2|4|8|16|64|128, so every login bit except RechargeInfo's 32 is required.
            int iLogin = 223;
            if (NetworkMain.Instance().m_UseTCPNetwork)
            {
                // Only bit 1 of m_iTCPState counts. Without TCP networking, the friend-score step
                // is not waited for at all.
                if ((m_iTCPState & 1) == 1)
                {
                    bTcp = true;
                }
            }
            else
            {
                bTcp = true;
            }

            m_strLogoMsg = "TCP : " + bTcp + " / " + m_iLoingState + " - " + iLogin;

            // Both conditions must hold in the same frame, and switching to None afterwards keeps
            // BeginGame from running again.
            if ((m_iLoingState & iLogin) == iLogin && bTcp)
            {
                BeginGame();
                m_eFrame = E_Frame.None;
            }
        }
    }

    void BeginGame()
    {
        if (_showingNetworkProblemPopup)
        {
            return;
        }

        UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
        // A zero CurrentAgent or a nonzero ForceChangeAgent flag leads to agent selection. The
        // flag is cleared first so it takes effect only once.
        if (userInfo.CurrentAgent == 0 || SaveManager.GetInt("ForceChangeAgent", 0) != 0)
        {
           SaveManager.SetInt("ForceChangeAgent", 0);
           MyApplication.Instance.LoadLevel(SceneName.SelectAgent);
        }
        else
        {
           MyApplication.Instance.LoadLevel(SceneName.UICommon);
        }
    }

    void ResetTime()
    {
        m_fUpdateTime = 0f;
    }

    void OnGUI()
    {
        OnGUI_ConnectState();

        switch (m_eFrame)
        {
            case E_Frame.None:      // for enum E_Frame.
                break;
            case E_Frame.LogoInit:
                break;
            case E_Frame.WebLogin:
                OnGUI_Login();
                break;
        }
    }
  
    void OnGUI_ConnectState()
    {
    }

    void OnGUI_Login()
    {
    }

    Rect SetRect(int x, int y, int width, int height)
    {
        // Writes into the shared m_rtBtn; the int arguments convert implicitly to float.
        m_rtBtn.x = x;
        m_rtBtn.y = y;
        m_rtBtn.width = width;
        m_rtBtn.height = height;

        return m_rtBtn;
    }

    void SetWebServerConnect()
    {
		// Offline mode skips the whole web chain and goes straight to BeginGame using locally
		// filled player data.
		if (NetworkSettings.Offline)
		{
			OfflineManager.PopulatePlayerData();
			BeginGame();
		}
		else
		{
            // Entering WebLogin here makes UpdateLogin start polling the login bits from the next
            // frame.
            m_eFrame = E_Frame.WebLogin;
            m_strLogoMsg = "Web Server Connect...";

			// Clears earlier error-popup state and any queued protocols before the first request
			// of the chain.
			PopupNetworkError.ForgetErrorPopup();

            MyApplication.Instance.NetworkManager.RemoveAllProtocol();
			// On success the chain continues at ReceiveCompleteUrlInfo; on failure the connection
			// dialog appears, and its OK button restarts startup.
			MyApplication.Instance.NetworkManager.Net_GetUrlInfo(ReceiveCompleteUrlInfo, ReceiveUrlInfoFailure);
		}
    }

    void ReceiveUrlInfoFailure()
    {
        ShowNetworkFailureDialog();
    }
  
    void QuitGame()
    {
        Debug.Log("Quitting game!");
        Application.Quit();
    }
  
    void RestartGame()
    {
        Debug.Log("Restarting game.");
        MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
    }

    // ===============================================================
    // 기본 정보 요청
    // ===============================================================
    void GetBaseInfoFromNetwork()
    {
		// 순서가 틀리면 네트워크 프로틀콜이 꼬일 수 있음.
		// ..네트워크 responder가 두 개 이상 처리될 수 있게 수정하지 않으면 해결안됨.

        Debug.Log("Base Info: Retrieving friend scores.");
        // Each request's completion handler sets one bit (2, 4, 8, 16, 64 or 128), and UpdateLogin
        // waits for all of them; RechargeInfo is not requested here.
        TCPConnectGetFriendScores();

        Debug.Log("Base Info: Retrieving hero list.");
        NetConnectHeroList();

        Debug.Log("Base Info: Retrieving goods list.");
        NetConnectGoodsList();

        Debug.Log("Base Info: Retrieving hero deck.");
        NetConnectGetHeroDeck();

        Debug.Log("Base Info: Retrieving item quantities.");
        NetConnectItemCount();

        Debug.Log("Base Info: Retrieving mission data.");
        NetConnectGetMission();

        Debug.Log("Base Info: Retrieving gift list.");
        NetConnectGiftList();
    }

    void TCPConnectGetFriendScores()
    {
		// Without social login the completion handler is called directly, so the TCP bit is still
		// set and login can finish.
		if (AndroidMng.Instance().SocialLoginComplete)
		{
			Debug.Log ("----TCP Get Friend Score start.");
			NetworkMain.Instance().SendProcGetFriendScore (ReceiveCompleteFriendScore, ReceiveFailFriendScore);
		}
		else
		{
			Debug.Log("Skipping friend score retrieval because no social login exists.");
			ReceiveCompleteFriendScore();
		}
    }

    void NetConnectRankingList()
    {
        MyApplication.Instance.NetworkManager.Net_RankingList(ReceiveCompleteRankingList);    
    }

    void NetConnectHeroList()
    {
        MyApplication.Instance.NetworkManager.Net_HeroList(ReceiveCompleteHeroList);
    }

    void NetConnectGoodsList()
    {
        MyApplication.Instance.NetworkManager.Net_GoodsList(ReceiveCompleteGoodsList);
    }

    void NetConnectGetHeroDeck()
    {
        MyApplication.Instance.NetworkManager.Net_GetHeroDeck(ReceiveCompleteGetHeroDeck);
    }

    void NetConnectItemCount()
    {
        MyApplication.Instance.NetworkManager.Net_ItemCount(ReceiveItemCount);
    }

    void NetConnectRechargeInfo()
    {
		MyApplication.Instance.NetworkManager.Net_RechargeInfo(ReceiveRechargeInfo, ReceiveRechargeInfoFail);
    }

    void NetConnectGetMission()
    {
        MyApplication.Instance.NetworkManager.Net_GetMission(ReceiveCompleteGetMission);
    }

    void NetConnectGiftList()
    {
        MyApplication.Instance.NetworkManager.Net_GiftList(ReceiveCompleteGiftList);
    }

    void TCPReceiveGetUserMission()
    {
        print("TCPReceiveGetUserMission");
    }

    void ReceiveCompleteFriendScore()
    {
		Debug.Log("-----------------TCP Server Connect Complete !!");
        // Sets the bit that UpdateLogin checks when TCP networking is in use.
        m_iTCPState |= 1;

        MyApplication.Instance.NetworkManager.CreateFriendRankInfo();
    }

    void ReceiveFailFriendScore()
    {
        m_iTCPState |= 0;
        Debug.Log("-----------------TCP Server Connect Fail !!");
    }

    void ReceiveCompleteUrlInfo()
    {
        Debug.Log("ReceiveCompleteUrlInfo");
        m_strLogoMsg = "ReceiveCompleteUrlInfo";

        // GetConnectServer is passed as the continuation, so it runs either at once or after the
        // player's choice in the version popup.
        CheckRecommendedVersion(GetConnectServer);
    }

    void CheckRecommendedVersion(System.Action playTheGame)
    {
        // A false result shows an update-or-play popup; a true result continues immediately.
        bool check = MyApplication.Instance.CheckVersion(MyApplication.Instance.NetworkManager.ServerRecommendVer);
        if (check == false)
        {
			Popup_OK_Cancel_param info = new Popup_OK_Cancel_param();
			info._contents = DataManager.GetStringMapData(STRING_VERSION_MISMATCH_ANDROID).Data;
			info.OkButtonLabel_StringMapID = STRING_UPDATE_GO;
			info.CancelButtonLabel_StringMapID = STRING_PLAY_ANYWAY_GO;
			info._title = string.Empty;

		    // For the update choice, the check runs again with the same continuation after the
		    // market callback, so the popup repeats until the version passes or the player chooses
		    // to play.
		    info.Value1_del += () => {
                Debug.Log("ReceiveCompleteUrlInfo : Popup : Goto Market update");
			    MyApplication.Instance.GotoMarketUpdate(() => {
					CheckRecommendedVersion(playTheGame);
				});
		    };

			info.Value2_del += () =>
			{
                // For the play-anyway choice, the application's version-check flag is cleared and
                // the original continuation runs.
                MyApplication.Instance._versionCheck = false;
                Debug.Log("ReceiveCompleteUrlInfo : Popup : GetConnectServer");

				playTheGame();
            };

            var popupInfo = new NetworkPopupInfo(NETWORKPOPUPTYPE.OK_CANCEL, info);
            NetworkPopUpManager.Instance.ShowPopup(popupInfo);
        }
        else
        {
			playTheGame();
        }
    }

    void GetConnectServer()
    {
        // Resets both bitmasks so bits left from an earlier attempt cannot satisfy UpdateLogin.
        m_iLoingState = 0;
        m_iTCPState = 0;
        // Every ConnectServer call shares these two handlers. On failure, the handler reads
        // ConnectType and ErrorCode from m_ConnectServer to decide the next step.
        m_ConnectServer.Net_Start(ReceiveGetConnectServerComplete, ReceiveGetConnectServerFail);
    }

    void GetAddMember()
    {
        m_ConnectServer.Net_AddMember(ReceiveGetConnectServerComplete, ReceiveGetConnectServerFail);
    }

    void GetMigrateMember()
    {
        m_ConnectServer.Net_MigrateMember(ReceiveGetConnectServerComplete, ReceiveGetConnectServerFail);
    }

    void GetGameUser()
    {
        m_ConnectServer.Net_GetGameUser(ReceiveGetConnectServerComplete, ReceiveGetConnectServerFail);
    }

    void GetAddGameUser()
    {
        m_ConnectServer.Net_AddGameUser(ReceiveGetConnectServerComplete, ReceiveGetConnectServerFail);
    }

    void GetLeaveCancel()
    {
        m_ConnectServer.Net_LeaveCancel(ReceiveGetConnectServerComplete, ReceiveGetConnectServerFail);
    }

    void GetFriendInfo()
    {
		TaldaTix.Log.User_Info(new TaldaTix.user_info
		{
			user_id = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid.ToString(),
			user_id_domain = "Facebook",
		});

        // Success and failure both lead to the notice popups, so friend info never blocks login.
        m_ConnectFriendInfo.Net_Start(ReceiveGetFriendInfoComplete, ReceiveGetFriendInfoFail);
    }

    void ReceiveGetConnectServerComplete()
    {
        // Any successful ConnectServer call, including the retries started by the error handlers,
        // continues with friend info.
        GetFriendInfo();
    }

    void ReceiveGetConnectServerFail()
    {
        Debug.Log("ReceiveGetConnectServerFail Type = " + m_ConnectServer.ConnectType.ToString());
        // Each connect type goes to its own error handler, and a type with no case here is
        // ignored.
        switch (m_ConnectServer.ConnectType)
        {
            case ConnectServer.E_ConnectType.E_AddMember:
                SetAddMember(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_GetMember:
                SetGetMemberError(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_UpdateMember:
                SetUpdateMemberError(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_AddGameUser:
                SetAddGameUser(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_GetGameUser:
                SetGetGameUser(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_GameUserLogin:
                SetGameUserLogin(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_GameUserInfo:
                SetGameUserInfo(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_LeaveCancel:
                SetLeaveCancel(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_RewardWeekly:
                SetRewardWeekly(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_ServerList:
                SetServerList(m_ConnectServer.ErrorCode);
                break;
            case ConnectServer.E_ConnectType.E_EventList:
                SetEventList(m_ConnectServer.ErrorCode);
                break;

        }
    }

    void SetAddMember(int iErrorCode)
    {
        switch (iErrorCode)
        {
            case -11:		// Etc DB Error
                Debug.Log("Etc DB Error : " + iErrorCode);
                break;
            case -999:	// Etc Web Error
                Debug.Log("Etc Web Error : " + iErrorCode);
                break;
            default:
                Debug.Log("Error : " + iErrorCode);
                break;
        }
    }

    void SetGetMemberError(int iErrorCode)
    {
        switch (iErrorCode)
        {
            case -10:		// 맴버등록이 안되어 있을 균우
                // AddMember's success rejoins the chain through ReceiveGetConnectServerComplete,
                // just like Net_Start.
                GetAddMember();
                break;
            case -11:	// Etc DB Error
                Debug.Log("Etc DB Error : " + iErrorCode);
                break;
            case -13:   // 탈퇴한 멤버일 경우
                // Shows the leave-cancel button, and the chain waits here until the player
                // responds.
                SetLeaveMember();
                break;
            case -15:	// Master 계정
                // Retries with MigrateMember, using the same two handlers.
                GetMigrateMember();
                break;
            case -999:	// Etc Web Error
                Debug.Log("Etc Web Error : " + iErrorCode);
                break;
            default:
                Debug.Log("Error : " + iErrorCode);
                break;
        }
    }

    void SetUpdateMemberError(int iErrorCode)
    {
        switch (iErrorCode)
        {
            case -11:		// Etc DB Error
                Debug.Log("Etc DB Error : " + iErrorCode);
                break;
            case -999:	// Etc Web Error
                Debug.Log("Etc Web Error : " + iErrorCode);
                break;
            default:
                Debug.Log("Error : " + iErrorCode);
                break;
        }
    }

    void SetAddGameUser(int iErrorCode)
    {
        // Like several handlers below, this only logs, so the login chain does not continue after
        // this failure.
        print("AddGameUser Fail : " + iErrorCode);
    }

    void SetGetGameUser(int iErrorCode)
    {
        switch (iErrorCode)
        {
            case -10:					// 미가입 상태
                // Any other code does nothing here, so the chain stops.
                GetAddGameUser();
                break;
        }
    }

    void SetGameUserLogin(int iErrorCode)
    {
        switch (iErrorCode)
        {
            case -10:					// 미가입 상태
                GetAddGameUser();
                break;
            case -13:
                SetLeaveMember();		// 탈퇴한 멤버일 경우
                break;
        }
    }

    void SetGameUserInfo(int iErrorCode)
    {
        print("GameUserInfo Fail -> Game Quit");
    }

    void SetLeaveCancel(int iErrorCode)
    {
        print("LeaveCancel Fail -> Game Quit");
    }

    void SetRewardWeekly(int iErrorCode)
    {
        print("SetRewardWeekly Fail -> Game Quit");
    }

    void SetServerList(int iErrorCode)
    {
        print("Get TCP Server List Fail");
    }

    void SetEventList(int iErrorCode)
    {
        print("EventList Fail -> Game Quit");
    }

    public void ClickLeaveCancelBtn()
    {
        // OK runs RunLeaveCancelFunc and cancel runs RunQuitFunc.
        Popup_OK_Cancel_param info = new Popup_OK_Cancel_param();
        StringMapData stringMap_Data = DataManager.GetStringMapData(5942);
        info._contents = stringMap_Data.Data.ToString();
        info.Value1_del += RunLeaveCancelFunc;
        info.Value2_del += RunQuitFunc;

        GameObject obj = (GameObject)GameObject.Instantiate(m_LeavePopUp);
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        // The clone is placed under parent and pushed 5 units back on z; this write replaces the
        // position set on the line above.
        obj.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z - 5.0f);
        obj.transform.localScale = Vector3.one;
        Popup_OK_Cancel popup = obj.GetComponent<Popup_OK_Cancel>();
        obj.SetActive(true);
        popup.Show(info);

        Util_GameObject.recv_changeChildLayer(obj, "Editor");
    }


    void RunLeaveCancelFunc()
    {
        // Does nothing unless SetLeaveMember ran, and the flag is cleared before sending so a
        // second click cannot send another request.
        if (m_bLeaveMember == false)
            return;

        m_bLeaveMember = false;

        MyApplication.Instance.NetworkManager.Net_LeaveCancel(RecvLeaveCancelComplete, RecvLeaveCancelFail);
    }

    void RunQuitFunc()
    {
        DisableButtons();
        AndroidMng.Instance().SendUnRegisterUser();
    }

    void RecvLeaveCancelComplete()
    {
        Debug.Log("RecvLeaveCancelComplete");
        m_bLeaveMember = false;
        DisableButtons();

        // After a successful cancel, the chain resumes from GetGameUser and then follows the
        // normal success path.
        GetGameUser();
    }

    void RecvLeaveCancelFail()
    {
        Debug.Log("RecvLeaveCancelFail");
        Application.Quit();
    }

    void ReceiveGetFriendInfoFail()
    {
        ShowNotifications(NotificationsComplete);
    }

    void ReceiveGetFriendInfoComplete()
    {
        Debug.Log("ReceiveGetFriendInfoComplete");
        ShowNotifications(NotificationsComplete);
    }

    void NotificationsComplete()
    {
        // Bit 1 marks that the notices are done; the base-info requests that set the remaining
        // bits follow.
        m_iLoingState |= 1;

        GetBaseInfoFromNetwork();
    }

    void ShowNotifications(System.Action onComplete)
    {
		// Shows only the first web notice. Closing it moves on to the alert step, which also runs
		// directly when there is no web notice.
		NoticeUnitInfo webNotice = MyApplication.Instance.UserInfoManager.GetNoticeInfo().GetInfoFirst( NoticeType.WebUrl );

        if (webNotice != null)
        {
            Popup_WebView_param webInfo = new Popup_WebView_param();
            webInfo._webURL = webNotice.Content;
            webInfo.Close_del += () =>
            {
                ShowNotificationAlert(onComplete);
            };

            m_Notification_WebPopup.gameObject.SetActive(true);
            m_Notification_WebPopup.Show(webInfo);
        }
        else
        {
            ShowNotificationAlert(onComplete);
        }
    }

    private void ShowNotificationAlert(System.Action onComplete)
    {
        // Shows only the first alert notice; onComplete runs when it closes, or at once if there
        // is none.
        NoticeUnitInfo alert = MyApplication.Instance.UserInfoManager.GetNoticeInfo().GetInfoFirst( NoticeType.Alert );

        if (alert != null)
        {
            Popup_NotificationAlert_param alertInfo = new Popup_NotificationAlert_param();
            alertInfo._contents = alert.Content;          
            alertInfo.Close_del += () =>
            {
                onComplete();
            };

            m_Notification_AlertPopup.gameObject.SetActive(true);
            m_Notification_AlertPopup.Show(alertInfo);

        }
        else
        {
            onComplete();
        }
    }

    private void ShowNetworkFailureDialog()
    {
        Debug.Log("Network startup failed, preparing to quit.");
        // Set before the popup is shown so Update stops the frame machine until OK is pressed.
        _showingNetworkProblemPopup = true;

        Popup_OK_param info = new Popup_OK_param();
        info._contents = DataManager.GetStringMapData(STRING_CONNECTION_PROBLEM).Data;
        // OK clears the flag and restarts startup instead of quitting.
        info.Value1_del = () => {
            _showingNetworkProblemPopup = false;
            RestartGame();
        };

        var popupInfo = new NetworkPopupInfo(NETWORKPOPUPTYPE.OK, info);
        Debug.Log("Showing network failure popup.");
        NetworkPopUpManager.Instance.ShowPopup(popupInfo);
    }
        
    void SetAddFriend(int iErrorCode)
    {
        switch (iErrorCode)
        {
            case -11:		// Etc DB Error
                break;
            case -999:	// Etc Web Error
                break;
            case -102:	// Already Add Friend
                break;
            default:
                break;
        }

        // Every error code, listed or not, falls through to the base-info requests.
        GetBaseInfoFromNetwork();
    }

    void SetFriendList()
    {
        print("FriendList Error");
    }

    void SetGetFriendsMember()
    {
        GetBaseInfoFromNetwork();
    }

	void ReceiveCompleteRankingList()
	{
		print("RankingList Receive Complete");
	}

    void ReceiveCompleteHeroList()
    {
        // Bits 2 through 128 set by these handlers match the mask in UpdateLogin; bit 32 from
        // RechargeInfo is set but not required.
        m_iLoingState |= 2;
        print("2/8  HeroList Receive Complete");
    }

    void ReceiveCompleteGoodsList()
    {
        m_iLoingState |= 4;
        print("3/8 GoodsList Receive Complete");
    }

    void ReceiveCompleteGetHeroDeck()
    {
        m_iLoingState |= 8;
        print("4/8 GetHeroDeck Receive Complete");
    }

    void ReceiveItemCount()
    {
        m_iLoingState |= 16;
        print("5/8 ItemCount Receive Complete");
    }

    void ReceiveRechargeInfo()
    {
        m_iLoingState |= 32;
        print("6/8 RechargeInfo Receive Complete");
    }

    void ReceiveRechargeInfoFail()
    {
        print("RechargeInfo Receive Fail");
    }

    void ReceiveCompleteGetMission()
    {
        m_iLoingState |= 64;
        print("7/8 GetMissiono Receive Complete");
    }

    void ReceiveCompleteGiftList()
    {
        m_iLoingState |= 128;
        print("8/8 GiftList Receive Complete");
    }

    void SetLeaveMember()
    {
        Debug.Log("SetLeaveMember");
        // Stops UpdateLogin from checking the login bits and shows the leave-cancel button.
        m_bLeaveMember = true;
        EnableButtons();
    }

    void SetUserInfo()		// 단말에서 받은 정보 
    {
        UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();

		AndroidMng deviceInfo = AndroidMng.Instance();
        // The hard device id is stored on every call, whether or not social user info exists.
        userInfo.DeviceIdentifier = deviceInfo.DeviceIdentifierHard;
        
        if (deviceInfo.IsUserInfoAvailable())
        {
            Debug.Log("Using user info from social network.");

            userInfo.ProviderUid = deviceInfo.DeviceIdentifierHard;
            userInfo.NickName = deviceInfo.NickName;
            userInfo.UserImgUrl = deviceInfo.UserImgUrl;
			userInfo.Blocked = deviceInfo.Blocked;		// 0/1 로 오기 때문에 서버에선 0의 경우 코드를 하나 더 추가하기로 함.
        }
		else
		{
			Debug.Log("Using stand-in social values for guest login.");
			// Without social user info, ProviderUid comes from the stored member id or a newly
			// generated one.
			LoadGetMember();
			
			userInfo.NickName = "OhMyNickName";
			userInfo.UserImgUrl = "http://example.com/pic.png";
			userInfo.Blocked = 1;
            // The int overload of Random.Range excludes the maximum, so Wid falls between 10000
            // and 19999; because this runs every LogoInit frame, the value can change every frame.
            userInfo.Wid = UnityEngine.Random.Range(10000, 20000);

            Debug.Log(string.Format("Fake WID = {0}.", userInfo.Wid));
		}
    }
        
    void SetDeviceInfo()
    {
        int width = 800;
        int height = 480;
        // Replaces the defaults with the current resolution, stored as width*height, for example
        // 1920*1080.
        width = Screen.currentResolution.width;
        height = Screen.currentResolution.height;

        UserInfo info = MyApplication.Instance.UserInfoManager.GetUserInfo();
        info.DeviceInfo.Maker = AndroidMng.Instance().DeviceManufacturer;
        info.DeviceInfo.Design = AndroidMng.Instance().DeviceModel;
        info.DeviceInfo.OS = AndroidMng.Instance().DeviceOperatingSystem;
        info.DeviceInfo.Communication = AndroidMng.Instance().DeviceCarrier;
        info.DeviceInfo.Resolutions = width.ToString() + "*" + height.ToString();
        Debug.Log(info.DeviceInfo.Maker + " / " + info.DeviceInfo.Design + " / " + info.DeviceInfo.OS + " / " + info.DeviceInfo.Communication); 
    }

    // facebook 로그인에 실패했거나, 로그인을 하지 않은 경우 서버에 로그인 정보를 요청한다...
    void LoadGetMember()
    {
        string strMemberID = PlayerPrefs.GetString("MemberID");
		// PlayerPrefs returns an empty string for a missing key, so a new id is generated only
		// when none has been saved.
		if (strMemberID == string.Empty || strMemberID == null)
		{
            strMemberID = NewRandomMemberId();

            Debug.Log(string.Format("No stored member ID found, using random: {0}.", strMemberID));
		}

        if (UseClientRememberKid)
        {
            strMemberID = "22345";
        }

        // Saved on every call so later launches reuse the same id.
        PlayerPrefs.SetString("MemberID", strMemberID);

        UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo(); 
        userInfo.ProviderUid = strMemberID;
		Debug.Log(string.Format("Storing member ID {0}.", strMemberID));
    }

    private static string NewRandomMemberId()
    {
        // Eight random bytes read as an unsigned 64-bit integer give a decimal id of up to 20
        // digits.
        byte[] bytes = new byte[8];
        RandomNumberGenerator rng = RandomNumberGenerator.Create();
        rng.GetBytes(bytes);
        return BitConverter.ToUInt64(bytes, 0).ToString();
    }

    void EnableButtons()
    {
        m_LeaveCancelBnt.SetActive(true);
    }

    void DisableButtons()
    {
        m_LeaveCancelBnt.SetActive(false);
    }

}
