/*
 * Bridges a Unity game to Android and Facebook. A singleton component keeps the device and user
 * identity, drives Facebook login and the user-info and friend-list requests through coroutines,
 * shows invitation dialogs, forwards analytics calls to Java classes, and handles string callbacks
 * about headphones, battery, login and friend data. The login steps share the SessionStatus
 * fields. Facebook event handlers or graph callbacks move them off Pending, and the Await
 * coroutines poll them every half second until they change or the timeout passes. Get the
 * component through Instance() and call Initialize() before anything that needs the Java activity
 * or the identifiers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Prime31;

/// <summary>
/// Singleton component; Instance() finds or creates the one copy, and Init keeps it alive across
/// scene loads.
/// </summary>
public class AndroidMng : MonoBehaviour
{
    public enum E_MsgType
    {
        E_Energy, E_Invite
    }

    /// <summary>
    /// Timeout in seconds for each Await coroutine; it is turned into milliseconds there, so 120
    /// becomes 120000 ms.
    /// </summary>
    public const int SOCIAL_CONNECTION_TIMEOUT = 120;

    /// <summary>
    /// Seconds between checks in the Await loops, so a 120 second timeout allows about 240 checks,
    /// and a status change is seen up to half a second late.
    /// </summary>
    public const float POLLING_INTERVAL = 0.5f;

    /// <summary>
    /// Marker for the status of active login and user information request.
    /// </summary>
    public enum SessionStatus
    {
        /// <summary>
        /// None is the only status from which LoginSocial starts a new attempt, and the Await loops
        /// keep running only while a status is Pending.
        /// </summary>
        None,
        Pending,
        Ready,
        Timeout,
        Failed
    }

	/// <summary>
	/// Used as a regular expression to split CR LF separated records in the strings passed to the
	/// Recv handlers.
	/// </summary>
	private string TOKEN = "\r\n";
	

	string m_strPhoneNumber = string.Empty; 
	string m_strLanguageCode = string.Empty;
	string m_strUrbanAirshipApID = string.Empty;
	string m_strProduct = string.Empty;
	/// <summary>
	/// Set to the Facebook user id when user info arrives, or to the first field in RecvLoginUser.
	/// </summary>
	string m_strProviderUid = string.Empty;							// Provider_uid
	string m_strFacebookUserId = string.Empty;
	/// <summary>
	/// Filled by Initialize from the value stored in PlayerPrefs under the installation key. It is
	/// empty when nothing is stored there, because this class never writes that key.
	/// </summary>
	string m_strSoftDeviceId = string.Empty;									// Soft Device ID 
	/// <summary>
	/// Filled by Initialize with "a" followed by Unity's device unique identifier.
	/// </summary>
	string m_strHardDeviceId = string.Empty;
    string m_strNickName = string.Empty;
    string m_strUserImgUrl = string.Empty;
    /// <summary>
    /// Fifth field of RecvLoginUser; the literal text "null" is stored as an empty string.
    /// </summary>
    string m_strHashed_talk_user_id = string.Empty;

    /// <summary>
    /// Session status for Facebook's overall login process.
    /// </summary>
    SessionStatus _facebookStatus = SessionStatus.None;

    /// <summary>
    /// Session status for Facebook's --- get user info --- process.
    /// </summary>
    SessionStatus _facebookUserStatus = SessionStatus.None;

    /// <summary>
    /// Session status for Facebook's --- get friends --- process.
    /// </summary>
    SessionStatus _facebookFriendListStatus = SessionStatus.None;

	/// <summary>
	/// Shared Rect that SetRect overwrites and returns; Rect is a struct, so callers get a copy.
	/// </summary>
	Rect m_rtGUI = new Rect();

	bool m_bFirstStart = true;
	public bool FirstStart
	{
		set{ m_bFirstStart = value; }
get{ return m_bFirstStart; }
	}
	
	/// <summary>
	/// Filled by InitializePlugins from the Java getLoacale call each time Initialize runs.
	/// </summary>
	public string CountryCode 
	{ get; private set; }

	/// <summary>
	/// Filled by InitializePlugins from the Java getLanguage call; empty before Initialize.
	/// </summary>
	public string LanguageCode
	{
		get { return m_strLanguageCode; }
	}

	public string UrbanAirshipApID
	{
		get { return m_strUrbanAirshipApID; }
	}

    /// <summary>
    /// Set true only by LoginSequence when the user-info request ends Ready. Initialize clears it,
    /// but ResetSocialLogin does not.
    /// </summary>
    public bool SocialLoginComplete
    { get; private set; }

    /// <summary>
    /// Always false, whatever value the serialized m_UseGuestLogin field holds.
    /// </summary>
    public bool UseGuestLogin
    { get { return false; } }

	public string ProviderUid
	{
		get { return m_strProviderUid; }
		set { m_strProviderUid = value; }
	}

    /// <summary>
    /// The ID of the user's Facebook account.
    /// </summary>
    public string SocialIdentifier
	{
		get { return m_strFacebookUserId; }
	}

    public string NickName
    {
        get { return m_strNickName; }
        set { m_strNickName = value; }
    }

    public string UserImgUrl
    {
        get { return m_strUserImgUrl; }
        set { m_strUserImgUrl = value; }
    }

    /// <summary>
    /// RecvLoginUser sets this to 1 when its fourth field is exactly "true", and to 0 otherwise.
    /// </summary>
    public int Blocked
    {
        get { return m_iBlocked; }
        set { m_iBlocked = value; }
    }

    public string HashTalkUserID
    {
        get { return m_strHashed_talk_user_id; }
    }

    /// <summary>
    /// The device identifiers, a random UUID that is persisted until the application is deleted, or "a" + Unity UUID
    /// </summary>
    public string DeviceIdentifierSoft
	{
		get { return m_strSoftDeviceId; }
		private set { m_strSoftDeviceId = value; }
	}

	public string DeviceIdentifierHard
	{
		get { return m_strHardDeviceId; }
		private set { m_strHardDeviceId = value; }
	}

    /// <summary>
    /// Manufacturer/brand name of this device, if that can be reliably detected.
    /// </summary>
    public string DeviceManufacturer
    { get; private set; }

    /// <summary>
    /// Model identifier string, if that can be reliably detected.
    /// </summary>
    public string DeviceModel
    { get; private set; }

    /// <summary>
    /// Mobile carrier of this device, if that can be reliably detected.
    /// </summary>
    public string DeviceCarrier
    { get; private set; }
    /// <summary>
    /// OS string of this device, as provided by Unity's SystemInfo object.
    /// </summary>
    public string DeviceOperatingSystem
    { get; private set; }
	
	/// <summary>
	/// The single instance; OnDestroy sets it back to null.
	/// </summary>
	private static AndroidMng s_Instance = null;

    /// <summary>
    /// Optional skin; Awake falls back to a new empty GUISkin when it is not assigned.
    /// </summary>
    [SerializeField]
    GUISkin m_BoxSkin;

    [SerializeField]
    bool m_UseGuestLogin;

    public bool UseFriendList;

    /// <summary>
    /// Android activity fetched once by InitJava; it stays null until Initialize runs and is passed
    /// to the Java adapter in SendTaldaTixJsonLogEvent.
    /// </summary>
    AndroidJavaObject curActivity;

    /// <summary>
    /// Returns the cached instance. If there is none, it first looks for a component already in the
    /// scene, then instantiates the prefab at Resources path Misc/AndroidMng. Either way it calls
    /// Init so the object survives scene loads.
    /// </summary>
    public static AndroidMng Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(AndroidMng)) as AndroidMng;
			if(s_Instance != null) 
			{
				s_Instance.Init();
			}
		}
		
		if (s_Instance == null)
		{
			Debug.Log("Creating new AndroidMng instance.");
			var prefab = Resources.Load("Misc/AndroidMng") as GameObject;
			var container = Instantiate(prefab) as GameObject;
			// Gives the object the same name that Reset gives it in the editor.
			container.name = typeof(AndroidMng).ToString();
			s_Instance = container.GetComponent<AndroidMng>();
			s_Instance.Init();
		} 
		return s_Instance;
	}

	/// <summary>
	/// Last headphone status received. It is empty until the first call, so the first "noisy"
	/// report is only recorded and does not mute.
	/// </summary>
	string sSoundStatus = string.Empty;
	/// <summary>
	/// Mutes the game when the status is "noisy" and an earlier status exists. It saves BGM and SFX
	/// as "false", sets both audio categories to volume 0, and stops all audio. Every status,
	/// muting or not, becomes the new previous status.
	/// </summary>
	public void HeadphoneNoise(string sStatus)
	{
		if( sStatus == "noisy" && sSoundStatus != string.Empty)
		{
			Debug.Log ("<=============== HEADPHONES REMOVED");
			
			SaveManager.SetString("BGM", "false");
			SaveManager.SetString("SFX", "false");
			
			AudioCategory bgmCat = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("BGM");
			bgmCat.Volume = 0f;
			
			AudioCategory sfxCat = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("SFX");
			sfxCat.Volume = 0f;
			
			AudioController.StopAll();
		}
		
		sSoundStatus = sStatus;
	}
	
	public void BatteryStatus(string sStatus)
	{
		Debug.Log ("<=============== Battery Status: " + sStatus);
	}
	
	/// <summary>
	/// Pauses the game on a "low" status, but only when the in-game UI exists and is not already
	/// paused. Any other status is ignored.
	/// </summary>
	public void BatteryLow(string sStatus)
	{
		if( sStatus == "low" )
		{
			Debug.Log ("<=============== Battery Low");
			
			if( null == MyUIInGame.instance )
			{
				return;
			}
			
			if (MyUIInGame.instance.IsPaused)
			{
				return;
			}
			
			MyUIInGame.instance.OnBtnPause();
		}
	}

    GUISkin listBoxSkin;

    /// <summary>
    /// Initialize resets this flag and m_bRecvState to false.
    /// </summary>
    bool m_bDeviceInfo = false;
    bool m_bRecvState = false;
    /// <summary>
    /// These two flags are set true by RecvAppFriendList, RecvFriendList and RecvGetFriendInfoFail,
    /// and reset by Initialize.
    /// </summary>
    bool m_bGetAppFriendInfo = false;
    bool m_bGetFriendInfo = false;

	int m_iBlocked = 0;
	
	/// <summary>
	/// Calling Instance here registers the first component that wakes as the singleton. The rest
	/// asks the headphone and battery Java classes to start watching the current activity. The
	/// using blocks dispose each Java class reference after its static call.
	/// </summary>
	void Awake()
	{
		// Switches Prime31's JSON handling to its simple JSON mode before any Facebook response is
		// parsed.
		Prime31.Json.useSimpleJson = true;
		
		if (m_BoxSkin != null)
        {
            listBoxSkin = m_BoxSkin;
        }
        else
        {
            listBoxSkin = new GUISkin();
        }

        Instance();
		
		using ( AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaClass headphone = new AndroidJavaClass("com.zendeno.headphoneactivity.HeadphoneActivity") )
	        {
				headphone.CallStatic("TrapHeadphones",player.GetStatic<AndroidJavaObject>("currentActivity"));
			}
		}
	
		using ( AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaClass battery = new AndroidJavaClass("com.zendeno.batteryactivity.BatteryActivity") )
			{
				battery.CallStatic("TrapBattery",player.GetStatic<AndroidJavaObject>("currentActivity"));
			}
		}
    }

    void Start()
    {
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; the object is renamed
    /// to the type name, the same name Instance gives a prefab copy.
    /// </summary>
    void Reset()
    {
        gameObject.name = typeof(AndroidMng).ToString();
    }

    /// <summary>
    /// Get the unique installation identifier, which is longer than the device identifier but sticks around for the duration of the app install.
    /// </summary>
    /// <returns>The installation identifier.</returns>
    private string FetchInstallationIdentifier()
    {
        return PlayerPrefs.GetString("RJS_INSTALLATION_UUID", string.Empty);
    }

    /// <summary>
    /// Prefixes Unity's device identifier with "a"; for example, an identifier of "123" gives
    /// "a123".
    /// </summary>
    private string GetDeviceIdentifier()
	{
        string s = "a";
        string UUID = SystemInfo.deviceUniqueIdentifier;
        return s + UUID;
	}
	
	/// <summary>
	/// Runs the quit handling now. OnDestroy then clears s_Instance, so when Unity later calls
	/// OnDestroy the quit log is not sent a second time.
	/// </summary>
	void OnApplicationQuit()
	{
		OnDestroy();
	}
	
	void OnDestroy()
	{
		if( s_Instance != null )
		{
			s_Instance.SendTaldaTixLogAppQuit();
		}
		
		s_Instance = null;
	}
	
	#region Cocos2dx Util Methods
	
	/// <summary>
	/// Keeps this object across scene loads; Instance calls this on every component it adopts.
	/// </summary>
	void Init()
    {
        DontDestroyOnLoad(this);
	}

    /// <summary>
    /// Fetches the current activity only the first time. InitializePlugins still runs on every
    /// call, so the country and language codes are read again each time.
    /// </summary>
    void InitJava()
    {
        if(null == curActivity)
        {
            AndroidJavaClass jcUnityPlayer=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            curActivity=jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            if (curActivity != null)
            {
                Debug.Log("Java Connect Complete");
            }
        }

        InitializePlugins();
    }

    /// <summary>
    /// Set up the AndroidMng functionality. MUST BE CALLED or bad things will happen.
    /// </summary>
    public void Initialize()
	{
		Debug.Log("AndroidMng Initialize...");

        m_bDeviceInfo = false;
        SocialLoginComplete = false;
        _facebookStatus = SessionStatus.None;
        _facebookUserStatus = SessionStatus.None;
        m_bRecvState = false;
        m_bGetAppFriendInfo = false;
        m_bGetFriendInfo = false;
        m_strProviderUid = String.Empty;
        m_strFacebookUserId = String.Empty;
		m_strSoftDeviceId = String.Empty;
        m_strHardDeviceId = String.Empty;
        m_strNickName = String.Empty;
        m_strUserImgUrl = String.Empty;
        m_strHashed_talk_user_id = String.Empty;
		m_iBlocked = 0;
        m_strSoftDeviceId = FetchInstallationIdentifier();
        m_strHardDeviceId = GetDeviceIdentifier();
        Debug.Log(string.Format("DeviceID = {0}(soft), {1}(hard)", m_strSoftDeviceId, m_strHardDeviceId));

        LoadDeviceInformation();

        InitJava();
	}
	
	public void LogToGUI(string msg, string scriptName)
	{
	}

	/// <summary>
	/// Writes the four integers into the shared m_rtGUI as floats and returns a copy of it.
	/// </summary>
	Rect SetRect(int x, int y, int width, int height)
	{
		m_rtGUI.x = (float)x;
		m_rtGUI.y = (float)y;
		m_rtGUI.width = (float)width;
		m_rtGUI.height = (float)height;
		return m_rtGUI;
	}
	
	#endregion

    /// <summary>
    /// Whether complete social login process has been completed, or finished unsuccessfully.
    /// </summary>
    /// <returns><c>true</c>, once the social login process is concluded.</returns>
	public bool IsUserInfoAvailable()
	{
        return SocialLoginComplete;
    }

    /// <summary>
    /// Takes the model and OS strings from SystemInfo. An empty model becomes the unknown-Android
    /// defaults, a model starting with "iP" gets a fixed manufacturer, and any other model is split
    /// to find the manufacturer.
    /// </summary>
    void LoadDeviceInformation()
    {
        DeviceManufacturer = string.Empty;
        DeviceModel = string.Empty;
        DeviceCarrier = string.Empty;
        DeviceOperatingSystem = string.Empty;
        DeviceModel = SystemInfo.deviceModel;
        DeviceOperatingSystem = SystemInfo.operatingSystem;
        if (string.IsNullOrEmpty(DeviceModel))
        {
            GuessDeviceModelAndManufacturer();
        }
        else if (DeviceModel.StartsWith("iP"))
        {
            DeviceManufacturer = "Apple";
        }
        else if(string.IsNullOrEmpty(DeviceManufacturer))
        {
            GuessDeviceManufacturerFromModel(DeviceModel);
        }
    }

    void GuessDeviceModelAndManufacturer()
    {
        DeviceManufacturer = "Unknown Android";
        DeviceModel = "Unknown Android";
    }

    /// <summary>
    /// Splits only at the first space, so "Brand Model X" gives the manufacturer "Brand" and the
    /// model "Model X". A model with no space keeps its name and gets the manufacturer "Unknown".
    /// </summary>
    void GuessDeviceManufacturerFromModel(string model)
    {
        if(model.Contains(" "))
        {
            string[] separated = model.Split(new char[]{' '}, 2);
            DeviceManufacturer = separated[0];
            DeviceModel = separated[1];
        }
        else
        {
            DeviceManufacturer = "Unknown";
        }
    }

    #region AndroidMng Clients

    /// <summary>
    /// Attempt standard social login procedure, then proceed with subsequent steps in the game. This will still continue
    /// if social login fail. Calling this method when a previous login attempt has initiated will have no effect 
    /// unless <see cref="ResetSocialLogin"/> is called first.
    /// </summary>
    /// <param name="subsequent">Action to be taken after either successful login or return of failure</param>
    public void LoginSocial(Action subsequent)
    {
        switch (_facebookStatus)
        {
            case SessionStatus.None:
                Debug.Log("Initiating new Facebook login.");
                StartCoroutine(LoginSequence(subsequent));
                break;
            case SessionStatus.Ready:
            case SessionStatus.Timeout:
            case SessionStatus.Failed:
                Debug.Log(string.Format("Facebook login status is '{0}', proceeding without reattempting login.", _facebookStatus));
                subsequent();
                break;
            case SessionStatus.Pending:
                Debug.Log("Facebook status is pending, no action taken.");
                break;
            default:
                Debug.LogError(string.Format("Unknown session status '{0}'", _facebookStatus));
                ShowFacebookLoginFailure();
                subsequent();
                break;
        }
    }

    /// <summary>
    /// Clears only the login and user-info statuses, so the friend-list status and
    /// SocialLoginComplete keep their values.
    /// </summary>
    void ResetFacebookStatus()
    {
        _facebookStatus = SessionStatus.None;
        _facebookUserStatus = SessionStatus.None;
    }

    /// <summary>
    /// Clear the social network login status and allow reattempting login.
    /// </summary>
    public void ResetSocialLogin()
    {
        switch (_facebookStatus)
        {
            case SessionStatus.Pending:
                Debug.Log("Cannot reset Facebook status while a Facebook request is pending.");
                break;
            case SessionStatus.None:
            case SessionStatus.Ready:
            case SessionStatus.Timeout:
            case SessionStatus.Failed:
                ResetFacebookStatus();
                break;
            default:
                Debug.LogError(string.Format("When resetting Facebook, don't know what to do with '{0}'.", _facebookStatus));
                break;
        }
    }

    /// <summary>
    /// Runs restore, login if needed, then the user-info request, and calls subsequent at the end
    /// on every path. When the network is offline or social login is disabled, both statuses stay
    /// None, so a later LoginSocial will try again.
    /// </summary>
    IEnumerator LoginSequence(Action subsequent)
    {
        Debug.Log(string.Format("Current platform: {0}.", Application.platform));

        if (NetworkSettings.Offline || NetworkSettings.SocialDisabled)
        {
            Debug.Log(string.Format("Skipping social network login. Network={0}, Social={1}",
                NetworkSettings.Instance.NetworkMode, NetworkSettings.Instance.SocialNetwork));
        }
        else
        {
            Debug.Log("Initiating Facebook social network login.");

            try
            {
                // Set before the handlers are attached, because FacebookSessionOpened only moves
                // to Ready from None or Pending.
                _facebookStatus = SessionStatus.Pending;

                FacebookManager.sessionOpenedEvent += FacebookSessionOpened;
                FacebookManager.loginFailedEvent += FacebookSessionFailed;
                FacebookCombo.init();
                // Loads a saved token first, so FacebookNeedsLogin can skip the interactive login
                // when a token is already there.
                RestoreFacebookAccessToken();
            }
            catch (Exception e)
            {
                Debug.Log(string.Format("Facebook login exception: '{0}'.", e));
                RemoveFacebookSessionEventListeners();
                _facebookStatus = SessionStatus.Failed;
                SocialLoginComplete = false;
            }

            // Interactive login runs only without a token. A Timeout from that wait is not Failed,
            // so the user-info request below still runs afterwards.
            if (_facebookStatus != SessionStatus.Failed && FacebookNeedsLogin())
            {
                yield return StartCoroutine(FacebookLogin());
                Debug.Log("Facebook returned from initial login.");
                SaveFacebookAccessToken();
            }

            if (_facebookStatus != SessionStatus.Failed)
            {
                // The user-info result decides the final status. If no login was needed, the
                // status is still Pending and takes the user-info status. If that request failed,
                // the token is removed and the status becomes Failed.
                yield return StartCoroutine(FetchFacebookUserInfo());
                Debug.Log("Facebook returned from user info request.");
                if (_facebookUserStatus != SessionStatus.Failed)
                {
                    SaveFacebookAccessToken();
                    if (_facebookStatus == SessionStatus.Pending)
                    {
                        _facebookStatus = _facebookUserStatus;
                    }
                }
                else
                {
                    Debug.Log("Facebook user info request failed, removing token.");
                    ForgetFacebookAccessToken();
                    _facebookStatus = _facebookUserStatus;
                }
            }
            else
            {
                Debug.Log("Facebook login failed, removing token.");
                ForgetFacebookAccessToken();
            }

            // Only a Ready user-info result marks the social login complete; a Timeout or Failed
            // result leaves it false.
            if (_facebookUserStatus == SessionStatus.Ready)
            {
                SocialLoginComplete = true;
            }
        }

        Debug.Log(string.Format("Finished social login attempt. Login status is '{0}' from ({1},{2}).", SocialLoginComplete, _facebookStatus, _facebookUserStatus));

        subsequent();
    }

    /// <summary>
    /// Needs login when the plugin token is null or empty.
    /// </summary>
    private bool FacebookNeedsLogin()
    {
        if (Facebook.instance.accessToken == null)
        {
            return true;
        }
        else if (Facebook.instance.accessToken.Length == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// If starting the login throws, the status becomes Failed, and the wait that follows returns
    /// at once because the status is no longer Pending.
    /// </summary>
    private IEnumerator FacebookLogin()
    {
        try
        {
            FacebookCombo.login();
            Debug.Log(string.Format("Started Facebook login on {0}.", Application.platform));
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("Problem during Facebook login: {0}", e));
            _facebookStatus = SessionStatus.Failed;
        }


        yield return StartCoroutine(AwaitFacebookLogin(SOCIAL_CONNECTION_TIMEOUT));
    }

    /// <summary>
    /// Polls until a Facebook event moves the status off Pending. With a timeout of 120, the limit
    /// is 120000 ms on the stopwatch, and passing it sets Timeout.
    /// </summary>
    private IEnumerator AwaitFacebookLogin(int timeout)
    {
        Debug.Log("Awaiting Facebook login completion.");
        long timeoutMillis = timeout * 1000L;
        Stopwatch timer = Stopwatch.StartNew();
        
        while (_facebookStatus == SessionStatus.Pending)
        {
            if (timer.ElapsedMilliseconds > timeoutMillis)
            {
                timer.Stop();
                Debug.Log(string.Format("Facebook login request still pending after {0}ms", timer.ElapsedMilliseconds));
                _facebookStatus = SessionStatus.Timeout;
                yield break;
            }
            yield return new WaitForSeconds(POLLING_INTERVAL);
        }

        Debug.Log(string.Format("Facebook login status became '{0}'.", _facebookStatus));
        timer.Stop();
        yield break;
    }

    /// <summary>
    /// Both login handlers detach together, so each login attempt reacts to only one outcome.
    /// </summary>
    void RemoveFacebookSessionEventListeners()
    {
        FacebookManager.sessionOpenedEvent -= FacebookSessionOpened;
        FacebookManager.loginFailedEvent -= FacebookSessionFailed;
    }

    /// <summary>
    /// Success counts only from None or Pending; a success that arrives after a Timeout or Failed
    /// result is logged and ignored.
    /// </summary>
    void FacebookSessionOpened()
    {
        Debug.Log(string.Format("FacebookSessionOpened on '{0}'.", this.GetInstanceID()));
        RemoveFacebookSessionEventListeners();

        switch (_facebookStatus)
        {
            case SessionStatus.None:
            case SessionStatus.Pending:
                Debug.Log("Facebook login successful!");
                _facebookStatus = SessionStatus.Ready;
                break;
            default:
                Debug.Log(string.Format("Cannot transition Facebook from status '{0}' to success.", _facebookStatus));
                break;
        }
    }

    /// <summary>
    /// Sets Failed whatever the current status is, and shows the failure popup.
    /// </summary>
    void FacebookSessionFailed(P31Error error)
    {
        Debug.Log(string.Format("FacebookSessionFailed on '{0:X}'.", this.GetInstanceID()));
        RemoveFacebookSessionEventListeners();
        Debug.Log(string.Format("Facebook login failure. ({0})", error));
        _facebookStatus = SessionStatus.Failed;

        ShowFacebookLoginFailure();
    }

    /// <summary>
    /// Queues an OK popup with the localized failure text and asks the popup manager to show the
    /// next one.
    /// </summary>
    void ShowFacebookLoginFailure()
    {
        Popup_OK_param param;
        param = new Popup_OK_param();
        param._contents = Localization.Localize("MESSAGE_FACEBOOK_LOGIN_FAILURE");

        PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
    }

    /// <summary>
    /// Requests the "me" graph object and waits for FacebookGotUserInfo. If the request throws,
    /// both statuses become Failed and the wait returns at once.
    /// </summary>
    IEnumerator FetchFacebookUserInfo()
    {
        _facebookUserStatus = SessionStatus.Pending;

        try
        {
            Facebook.instance.graphRequest("me", HTTPVerb.GET, FacebookGotUserInfo);
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("Problem getting Facebook user info: {0}", e)); 
            _facebookUserStatus = SessionStatus.Failed;
            _facebookStatus = SessionStatus.Failed;
        }

        yield return StartCoroutine(AwaitFacebookUserInfo(SOCIAL_CONNECTION_TIMEOUT));
    }

    /// <summary>
    /// Callback handler for Facebook user info requests.
    /// </summary>
    /// <param name="error">If not null, a message describing the error.</param>
    /// <param name="result">The object returned by Facebook.</param>
    void FacebookGotUserInfo(string error, object result)
    {
        Debug.Log("Received Facebook response.");
        if (error != null)
        {
            Debug.LogError("Facebook graph request error: " + error);
            _facebookUserStatus = SessionStatus.Failed;
            return;
        }
        else if (result == null)
        {
            Debug.LogError("Facebook graph request yielded null object.");
            _facebookUserStatus = SessionStatus.Failed;
            return;
        }

        var d = result as Dictionary<string, object>;

        m_strFacebookUserId = (string)d["id"];
		m_strProviderUid = m_strFacebookUserId;
        m_strNickName = (string)d["name"];
        Debug.Log(string.Format("FACEBOOK USER ID {0} IS '{1}'.", d["id"], d["name"]));

        _facebookUserStatus = SessionStatus.Ready;
    }

    /// <summary>
    /// On timeout, both the user-info status and the login status become Timeout. LoginSequence
    /// treats that as not Failed, so it keeps the token but does not mark the login complete.
    /// </summary>
    IEnumerator AwaitFacebookUserInfo(int timeout)
    {
        Debug.Log("Awaiting Facebook user information.");
        long timeoutMillis = timeout * 1000L;
        Stopwatch timer = Stopwatch.StartNew();

        while (_facebookUserStatus == SessionStatus.Pending)
        {
            if (timer.ElapsedMilliseconds > timeoutMillis)
            {
                timer.Stop();
                Debug.Log(string.Format("Facebook user info request still pending after {0}ms", timer.ElapsedMilliseconds));
                _facebookUserStatus = SessionStatus.Timeout;
                _facebookStatus = SessionStatus.Timeout;
                yield break;
            }
            yield return new WaitForSeconds(POLLING_INTERVAL);
        }

        Debug.Log(string.Format("Facebook user info status became '{0}'.", _facebookUserStatus));
        timer.Stop();
        yield break;
    }

    /// <summary>
    /// Save the Facebook access token to a location where it may be retrieved after shutdown.
    /// </summary>
    void SaveFacebookAccessToken()
    {
        string token = Facebook.instance.accessToken;

        if (token != null)
        {
            PlayerPrefs.SetString("FACEBOOK_TOKEN", token);
            Debug.Log("Stored user Facebook access token.");
        }
        else
        {
            Debug.LogError("Cannot store Facebook access token: token was null.");
        }
    }

    /// <summary>
    /// Erase the Facebook access token from permanent storage, preventing subsequent automatic login.
    /// </summary>
    void ForgetFacebookAccessToken()
    {
        SocialLogout();
        Debug.Log("Erased user Facebook access token.");
    }

    /// <summary>
    /// Whether we have access to a user's Facebook login from a previous status.
    /// </summary>
    /// <returns><c>true</c>, if we have a stored Facebook access token, <c>false</c> otherwise.</returns>
    public bool HasFacebookAccessToken()
    {
        return PlayerPrefs.HasKey("FACEBOOK_TOKEN");
    }

    /// <summary>
    /// Retrieve a Facebook access token from permanent storage to permit auto-login.
    /// </summary>
    void RestoreFacebookAccessToken()
    {
        string token = PlayerPrefs.GetString("FACEBOOK_TOKEN", string.Empty);

        if (token != null && token.Length > 0)
        {
            Facebook.instance.accessToken = token;
            Debug.Log("Retrieved user Facebook access token.");
        }
        else
        {
            Debug.Log("Cannot retrieve Facebook access token: null or empty token in PlayerPrefs.");
        }
    }

    /// <summary>
    /// Log out of Facebook and clear our locally stored login information from a previous session. Usually you will want to
    /// <see cref="ResetSocialLogin"/> after calling this method.
    /// </summary>
    public void SocialLogout()
    {

        PlayerPrefs.DeleteKey("FACEBOOK_TOKEN");
        FacebookCombo.logout();
        Debug.Log("Facebook logged out.");
    }

    public bool HasFacebookUserId()
    {
        return m_strFacebookUserId != null && m_strFacebookUserId.Length > 0;
    }

    /// <summary>
    /// Null until the first friend-list result arrives, and replaced by each one; the Find methods
    /// search this list.
    /// </summary>
    List<SocialFriend> _facebookFriends;

    /// <summary>
    /// Must be started as a coroutine. It asks for each friend's name and picture, waits up to the
    /// timeout, and always calls dataHandler: with the cached list when Ready, or with a new empty
    /// list after Failed or Timeout.
    /// </summary>
    public IEnumerator GetFacebookFriends(Action<List<SocialFriend>> dataHandler)
    {
        Debug.Log("Calling Facebook.instance.getFriends");
        _facebookFriendListStatus = SessionStatus.Pending;
        var parameters = new Dictionary<string, object>();
        parameters["fields"] = "name,picture";
        Facebook.instance.graphRequest("me/friends", HTTPVerb.GET, parameters, HandleFriendsResult);
        Debug.Log("Waiting for Facebook friend list result.");

        yield return StartCoroutine(AwaitFacebookFriendInfo(SOCIAL_CONNECTION_TIMEOUT));

        if(_facebookFriendListStatus == SessionStatus.Ready)
        {
            dataHandler(_facebookFriends);
        }
        else
        {
            dataHandler(new List<SocialFriend>());
        }

        yield break;
    }

    /// <summary>
    /// Parse an result of a Facebook friend list request.
    /// </summary>
    /// <param name="error">Any error message set by the plugin.</param>
    /// <param name="result">The object returned by the plugin.</param>
    void HandleFriendsResult(string error, object result)
    {
        if(error != null && error.Length > 0)
        {
            Debug.LogError(string.Format("Problem loading Facebook friends: {0}", error));
            _facebookFriendListStatus = SessionStatus.Failed;
            return;
        }

        try
        {
            Debug.Log("Handling Facebook friend list result.");
            _facebookFriends = new List<SocialFriend>();
            var dict = (Dictionary<string, object>)result;
            var data = (List<object>)dict["data"];
            foreach (Dictionary<string, object> friend in data)
            {
                string nick = (string)friend["name"];
                string user = (string)friend["id"];
                var thumb1 = (Dictionary<string, object>)friend["picture"];
                var thumb2 = (Dictionary<string, object>)thumb1["data"];
                string picURL = (string)thumb2["url"];
                var friendInfo = new FacebookFriend(nick, user, picURL);
                _facebookFriends.Add(friendInfo);
            }
            Debug.Log("Facebook friend list success.");
            _facebookFriendListStatus = SessionStatus.Ready;
        }
        catch(Exception e)
        {
            Debug.LogError(string.Format("Exception while getting friend data: {0}", e));
            _facebookFriendListStatus = SessionStatus.Failed;
        }
    }

    /// <summary>
    /// Same polling as the other waits; when the timeout passes it sets only the friend-list status
    /// to Timeout.
    /// </summary>
    IEnumerator AwaitFacebookFriendInfo(int timeout)
    {
        Debug.Log("Awaiting Facebook friend list information.");
        long timeoutMillis = timeout * 1000L;
        Stopwatch timer = Stopwatch.StartNew();
        
        while (_facebookFriendListStatus == SessionStatus.Pending)
        {
            if (timer.ElapsedMilliseconds > timeoutMillis)
            {
                timer.Stop();
                Debug.Log(string.Format("Facebook friend list request still pending after {0}ms", 
                    timer.ElapsedMilliseconds));
                _facebookFriendListStatus = SessionStatus.Timeout;
                yield break;
            }
            yield return new WaitForSeconds(POLLING_INTERVAL);
        }

        Debug.Log(string.Format("Facebook friend list status became '{0}'.", _facebookFriendListStatus));
        timer.Stop();
        yield break;
    }

    /// <summary>
    /// Holds one pending invitation callback; a new invitation overwrites it before the earlier one
    /// is answered.
    /// </summary>
    Action<string, string> _facebookInvitationCallback;

    /// <summary>
    /// Uses the friend's display name as the dialog title when the friend is known, or a localized
    /// label otherwise. It attaches both dialog handlers and opens the "apprequests" dialog. The
    /// callback receives (error, result): ("exception", null) if setup throws, (null, "success") or
    /// ("error", null) later.
    /// </summary>
    public void FacebookInvitation(string invitee, string message, Action<string, string> callback)
    {
        Debug.Log(string.Format("Issuing Facebook invitation to '{0}'.", invitee));
        try
        {
            Dictionary<string,string> args = new Dictionary<string,string>();

            string title = FindSocialDisplayNameBySocialIdentifier(invitee);
            if(string.IsNullOrEmpty(title))
            {
                title = Localization.Localize("LABEL_FRIEND_INVITE");
            }

            args["to"] = invitee;
            args["message"] = message;
            args["title"] = title;

            _facebookInvitationCallback = callback;
            FacebookManager.dialogCompletedWithUrlEvent += HandleFacebookInvitationSuccess;
            FacebookManager.dialogFailedEvent += HandleFacebookInvitationFailure;
            FacebookCombo.showDialog("apprequests", args);
        }
        catch(Exception e)
        {
            Debug.LogError(string.Format("Problem inviting Facebook friend: {0}", e));
            callback("exception", null);
        }
    }

	/// <summary>
	/// Detaches both dialog handlers and clears the stored callback before calling it, so each
	/// invitation is answered at most once.
	/// </summary>
	void HandleFacebookInvitationSuccess(string url)
	{
        FacebookManager.dialogCompletedWithUrlEvent -= HandleFacebookInvitationSuccess;
        FacebookManager.dialogFailedEvent -= HandleFacebookInvitationFailure;
        Debug.Log(string.Format("Facebook invitation successful: '{0}'", url));
        var tempAction = _facebookInvitationCallback; 
        if (tempAction != null)
        {
            _facebookInvitationCallback = null;
            tempAction(null, "success");
        }
	}

	public void InitUrbanAirshipApID()
	{
	}

	/// <summary>
	/// Mirrors the success handler and reports ("error", null).
	/// </summary>
	void HandleFacebookInvitationFailure(object error)
	{
        FacebookManager.dialogCompletedWithUrlEvent -= HandleFacebookInvitationSuccess;
        FacebookManager.dialogFailedEvent -= HandleFacebookInvitationFailure;
        Debug.Log(string.Format("Facebook invitation failed: '{0}'", error));
        var tempAction = _facebookInvitationCallback;
        if (tempAction != null)
        {
            _facebookInvitationCallback = null;
            tempAction("error", null);
        }
	}
	
		#region Analytics
		/// <summary>
		/// Java analytics class created by InitializePlugins; the analytics calls are skipped while
		/// it is null.
		/// </summary>
		AndroidJavaClass _dmoClass = null;
	
		/// <summary>
		/// Logs a background event when the app pauses and a foreground event when it resumes, once
		/// the analytics class exists.
		/// </summary>
		void OnApplicationPause( bool bPause ) 
		{
			Debug.Log( "=====******** AndroidMngFocus: " + ( ( bPause ) ? "BACKGROUND" : "FOREGROUND") ); // display current state
	
			if( _dmoClass != null )
			{
				if(bPause == true)
				{
					_dmoClass.CallStatic("logAnalyticsBackground");
				}
				else
				{
					_dmoClass.CallStatic("logAnalyticsForeground");
				}
			}
		}
		#endregion
	
	/// <summary>
	/// Creates the Java class once, then reads the country and language codes on every call. This
	/// runs from InitJava, so Initialize must have run before these properties have values.
	/// </summary>
	void InitializePlugins()
	{
		if( _dmoClass == null )
		{
			Debug.Log( "=====************ Initialize DMO" );	
			_dmoClass = new AndroidJavaClass( "com.marvel.runjumpsmash_goo.DMOActivity" );
		}

		CountryCode = _dmoClass.CallStatic<String>("getLoacale");
		m_strLanguageCode = _dmoClass.CallStatic<String>("getLanguage");
	}
	
	public void Initialize_CashSlide()
    {
        CallJavaFunc("Initialize_CashSlide");
    }
	
	public void TNKApplicationComplete()
    {
		Debug.Log("TNKApplicationComplete");

        CallJavaFunc("StartTnkSession");
    }
	
	public void SendPhoneDeviceInfo()
	{
		CallJavaFunc("DeviceInfo");
	}
	
	public void SendGuestLogin()
	{
		
	}

	public void SendUnRegisterUser()
	{
		CallJavaFunc("UnregisterUser");
	}
	
	public void SendLogoutUser()
	{
		CallJavaFunc("LogoutUser");
	}
	
	public void SendPaymentInfo(string strPlatform, float price, string currency)
	{
		Debug.Log("SendPaymentInfo strPlatform : " + strPlatform + " price" + price +" currency" +currency );
	}


	#region Analytics
	
	public void SendTaldaTixLogAppQuit()
	{
		CallJavaFunc("TaldaTixAppQuitEvent");
	}
	
	/// <summary>
	/// Passes the event to CallJavaFunc and, when the analytics class exists, also logs it through
	/// logAnalyticsEvent.
	/// </summary>
	public void SendTaldaTixLogEvent(string str)
	{	
		Debug.Log("SendTaldaTixLogEvent : " + str );

		CallJavaFunc("TaldaTixLogEvent", str);

		if( _dmoClass != null)
		{
			_dmoClass.CallStatic("logAnalyticsEvent", str);
		}
	}
	
	/// <summary>
	/// Sends the event twice: through the analytics class when it exists, then through a new
	/// adapter class that receives curActivity. curActivity is null until Initialize has run.
	/// </summary>
	public void SendTaldaTixJsonLogEvent(string arg0, string jsonStr)
	{
		Debug.Log( "SendTaldaTixJsonLogEvent : " + arg0 + " : " + jsonStr);

		if( _dmoClass != null)
		{
			_dmoClass.CallStatic("logAnalyticsEventWithContext", arg0, jsonStr);
		}
	
		using ( AndroidJavaClass dmoAdapter = new AndroidJavaClass("com.marvel.runjumpsmash.TaldaTixAdapter") )
		{
			dmoAdapter.CallStatic("LogEventWithContext",curActivity,arg0,jsonStr);
		}
	}
	#endregion
	
	public string GetImgUrl(string _providerUID)
	{
		return string.Empty;
	}

	public int GetBlocked(string _providerUID)
	{
		return Blocked;
	}

    /// <summary>
    /// Finds the loaded Facebook friend with the same social identifier and copies the member's
    /// provider UID and wid onto it. Friends not in the loaded list are skipped.
    /// </summary>
    public void AddSocialFriendMapping(FriendsMemberUnitInfo friend)
    {
        Debug.Log(string.Format("AddSocialFriendMapping({0})", friend.Wid));
        SocialFriend local = FindSocialFriendBySocialIdentifier(friend.SocialIdentifier);
        if(local == null)
        {
            Debug.Log(string.Format("Unable to find social friend with ID '{0}'. Skipping.", friend.SocialIdentifier));
            return;
        }

        local.ProviderUid = friend.ProviderUid;
        local.Wid = friend.Wid;
        Debug.Log(string.Format("Associated friend-member w='{0}', p='{1}', s='{2}'.",
            local.Wid, local.ProviderUid, local.SocialIdentifier));
    }

    /// <summary>
    /// Checks in order: empty UID gives an empty string; an exact match or a prefix of the player's
    /// own UID gives the player's nickname; a non-zero wid equal to the current user's wid gives
    /// the player's nickname; then the friend list. For example, a player UID of "12345" and an
    /// argument of "123" match as a prefix.
    /// </summary>
    public string GetNickName(string friendProviderUid, int wid)
	{
        if(string.IsNullOrEmpty(friendProviderUid))
        {
            Debug.Log(string.Format("Cannot find nickname for empty provider UID (wid={0}).", wid));
            return string.Empty;
        }

        Debug.Log(string.Format("Looking up nickname for '{0}'.", friendProviderUid));
        if(this.ProviderUid.Equals(friendProviderUid))
        {
            return NickName;
        }
        if(this.ProviderUid.StartsWith(friendProviderUid))
        {
            Debug.Log(string.Format("Partial match on player's own ID: '{0}' contains '{1}'.", this.ProviderUid, friendProviderUid));
            return NickName;
        }
        if(wid != 0 && wid == MyApplication.Instance.UserInfoManager.GetUserInfo().Wid)
        {
            return NickName;
        }
        string result = FindSocialDisplayName(friendProviderUid);
        if(result != null)
        {
            Debug.Log(string.Format("Found nickname '{0}' for provider ID '{1}'", result, friendProviderUid));
            return result;
        }

        Debug.LogWarning(string.Format("Unable to look up nickname for '{0}'.", friendProviderUid));
        return string.Empty;
    }

    /// <summary>
    /// Returns null when no friend matches, while GetNickName turns that case into an empty string.
    /// </summary>
    public string FindSocialDisplayName(string providerUid)
    {
        SocialFriend friend = FindSocialFriend(providerUid);
        if(friend != null)
            return friend.NickName;
        else
            return null;
    }

	/// <summary>
	/// Linear search that returns the first friend whose MatchIdentifier accepts the UID; the count
	/// is logged only when none matches.
	/// </summary>
	public SocialFriend FindSocialFriend(string providerUid)
	{
        int count = 0;
        if(_facebookFriends == null)
        {
            Debug.Log("Null social friend list.");
            return null;
        }
		foreach(SocialFriend fbf in _facebookFriends)
        {
            if(fbf.MatchIdentifier(providerUid))
            {
                return fbf;
            }
            ++count;
        }
        Debug.Log(string.Format("Searched through {0} friend entries for '{1}'.", count, providerUid));
		return null;
	}

    /// <summary>
    /// Same search as FindSocialFriend, using MatchSocial on the social identifier.
    /// </summary>
    public SocialFriend FindSocialFriendBySocialIdentifier(string social)
    {
        if (_facebookFriends == null)
        {
            Debug.Log("Null social friend list.");
            return null;
        }
        int count = 0;
        foreach(SocialFriend fbf in _facebookFriends)
        {
            if(fbf.MatchSocial(social))
            {
                return fbf;
            }
            ++count;
        }
        Debug.Log(string.Format("Did not find '{0}' in {1} friend entries.", social, count));
        return null;
    }

    public string FindSocialDisplayNameBySocialIdentifier(string social)
    {
        SocialFriend friend = FindSocialFriendBySocialIdentifier(social);
        if(friend == null)
            return null;
        return friend.NickName;
    }

    public string FindSocialIdentifier(string providerUid)
	{
        SocialFriend friend = FindSocialFriend(providerUid);
        if(friend != null)
            return friend.SocialIdentifier;
        return null;
	}
    
	/// <summary>
	/// Logs the error and sets the app's start-init state to UnityCI.
	/// </summary>
	public void RecvLocalUserError(string strErrorMsg)
	{
        Debug.Log("RecvLocalUserError " + strErrorMsg);

        LogToGUI(strErrorMsg , name);

        MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
    }
	
	public void RecvFriendInfoError(string strErrorMsg)
	{
        Debug.Log("RecvFriendInfoError " + strErrorMsg );
		
        MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
    }
	
	/// <summary>
	/// Marks the app friend list as received and splits it on CR LF only to log the count; for
	/// example, "a\r\nb" logs 2. The entries are not stored.
	/// </summary>
	public void RecvAppFriendList(string strAppFriendList)
	{
		Debug.Log("RecvAppFriendList " + strAppFriendList );

        string strErrorMsg = string.Empty;
       
        m_bGetAppFriendInfo = true;
		
		string[] split = System.Text.RegularExpressions.Regex.Split(strAppFriendList, TOKEN);
		
		Debug.Log("RecvAppFriendList : " + split.Length);
	}

	public void RecvFriendList(string strFriendList)
	{
        string strErrorMsg = string.Empty;

        Debug.Log("RecvFriendList : " + strFriendList );
		
        m_bGetFriendInfo = true;

 		string[] split = System.Text.RegularExpressions.Regex.Split(strFriendList, TOKEN);
		 
        Debug.Log("RecvFriendList : " + split.Length);
	}

	
	/// <summary>
	/// Expects at least five CR LF separated fields: provider UID, nickname, image URL, blocked
	/// flag and hashed id. Fewer fields throw an index error after the game action has already been
	/// sent. For example, "u\r\nA&lt;b&gt;\r\nurl\r\ntrue\r\nnull" gives the nickname "Ab", Blocked
	/// 1 and an empty hashed id.
	/// </summary>
	public void RecvLoginUser(string strUser)
	{
		Debug.Log("RecvLoginUser " + strUser );
		MyApplication.Instance.SendDMOgameAction( "title", "Account_Login" );

        string[] splits = System.Text.RegularExpressions.Regex.Split(strUser, TOKEN);
		
		m_strProviderUid		= splits[0];
		// Twitter nickname has a good chance of containing HTML characters, which will just get rejected by the server.
		string partialDecode = System.Text.RegularExpressions.Regex.Replace(splits[1], "<", "");
		m_strNickName			= System.Text.RegularExpressions.Regex.Replace(partialDecode, ">", "");
		m_strUserImgUrl			= splits[2];
		
		if(splits[3] == "true")
		{
			m_iBlocked = (int)1;	
		}
		else
		{
			m_iBlocked = (int)0;
		}
		
		m_strHashed_talk_user_id = splits[4];
		
		if(m_strHashed_talk_user_id == "null")
			m_strHashed_talk_user_id = string.Empty;
		
		string strMsg = string.Format("{0} : {1} : {2} : {3} : {4}",splits[0], splits[1], splits[2], splits[3], splits[4]);
		
		LogToGUI(strMsg + " : (Blocked) - " + m_iBlocked , name);
	}
	
	/// <summary>
	/// Logs the logout and sets the start-init state to UnityCI.
	/// </summary>
	public void RecvLogOutUser(string strUser)
	{
		Debug.Log("RecvLogOutUser " + strUser );

        MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
    }

    /// <summary>
    /// Logs the message and sets the start-init state to UnityCI.
    /// </summary>
    public void RecvUnRegisterUser( string strMsg )
    { 
		Debug.Log("RecvUnRegisterUser " + strMsg );
        MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
    }

    public void RecvAddFriend( string friend )
    {
        Debug.Log("RecvAddFriend Success id : " + friend);
    }		
	
	/// <summary>
	/// Sets both friend-info flags as a successful receive would, so a failed fetch also counts as
	/// finished.
	/// </summary>
	public void RecvGetFriendInfoFail(string strMsg)
	{
        Debug.Log("RecvGetFriendInfoFail " + strMsg );
        m_bGetAppFriendInfo = true;
        m_bGetFriendInfo = true;
        Debug.Log("RecvGetFriendInfoFail");
	}

    public void RecvSendPayment(string strMsg)
    {
        LogToGUI("RecvSendPayment : " + strMsg, name);
    }
	
	public void CallJavaFunc(string strFuncName, string strTemp = null, string strTemp2 = null, string strTemp3 = null)
    {
		Debug.Log("CallJavaFunc " + strFuncName);

    }

    #endregion

}
