/*
 * Persistent application root that survives scene loads and is reached through the lazy Instance
 * singleton. Awake sets up the shared services: data, info, audio, logging, tweening and frame
 * rate. The rest of the class offers scene loading, server version checks, store links and
 * analytics helpers that tag events with the current user's Wid. Pause and resume clear the
 * "UIRootName" info after a long or cross-day absence. A once-a-second shield countdown started by
 * CheckShieldTimer lowers NextEnergySec by elapsed UTC seconds, stops itself at zero and asks the
 * server again; the success callback may restart it.
 */
using UnityEngine;
using System.Collections;

using TaldaTix;
using System;

public class MyApplication : MonoBehaviour
{
    [SerializeField(), HideInInspector()]
    private int _logLevelMask;

    [SerializeField]
    bool _logWarningEnabled = true;

    [SerializeField]
    bool _logErrorEnabled = true;

    [SerializeField]
    bool _logExceptionEnabled = true;

    [SerializeField]
    int _targetFrameRate = 60;

    [SerializeField]
    NetworkManager _networkManager;

    [SerializeField]
    UserInfoManager _userInfoManager;

    [SerializeField]
    MyEventManager _myEventManager;

    [SerializeField]
    AudioController _audioControllerAsset;

    [SerializeField]
    string _audioControllerPath;

    AudioController _audioController;

    /// <summary>
    /// Start quits the application when SystemInfo.graphicsDeviceVendor equals this string exactly.
    /// </summary>
    [SerializeField]
    string _exceptGraphicsDeviceVendor = "BlueStacks";

    [SerializeField]
    public string _bundleVersion;

    [SerializeField]
    public bool _versionCheck = true;

    /// <summary>
    /// Read through GetHideDebug by the global Debug wrapper; when true, that wrapper drops all its
    /// calls.
    /// </summary>
    [SerializeField]
    public bool _hideDebug = true;
   
    // 초기 세팅...
    E_StartInitState m_eStartInitState;

    InfoManager _infoManager;

    bool m_bStartLogoScene = false;

    SceneName _sceneName;

    DefaultDelegate _onEnd;

    DelegateAsyncOperation _setAsyncOperation;

    /// <summary>
    /// UTC whole seconds at the last countdown step. CheckShieldTimer resets it and
    /// CheckShieldPointTime advances it.
    /// </summary>
    public long lastInterval = new long();
    /// <summary>
    /// Seconds to the next shield point as last shown. It is clamped to zero or more only when
    /// isShowStatusData_timeOfEnergy is true.
    /// </summary>
    public int timeOfEnergy = new int();
    public int m_MaxEnergy = new int();
    public int _restEnergy = new int();
    long timeNow = new long();
    /// <summary>
    /// Time of the last pause. It starts at object creation, so a resume with no earlier pause is
    /// measured from then.
    /// </summary>
    DateTime dataTime_appFocusBackGround = DateTime.Now;

    public bool isShowStatusData_timeOfEnergy = true;

    #region Property

    public int LogLevelMask
    {
        get
        {
            return this._logLevelMask;
        }
        set
        {
            this._logLevelMask = value;
        }
    }

    public bool GetHideDebug { get { return _hideDebug; } }

    public E_StartInitState StartInitState
    {
        get { return m_eStartInitState; }
        set { m_eStartInitState = value; }
    }

    #endregion
    private static MyApplication _instance = null;

    /// <summary>
    /// Clones the "Misc/MyApplication" resource on first access. Awake on that clone already
    /// assigns _instance, and the line after Instantiate assigns the same component again.
    /// </summary>
    public static MyApplication Instance
    {
        get
        {
            if (null == _instance)
            {
                GameObject original = (GameObject)ResourceManager.GetResource("Misc/MyApplication", false);
                GameObject clone = (GameObject)Instantiate(original);
                _instance = clone.GetComponent<MyApplication>();
            }

            return _instance;
        }
    }

    public static bool isValidSingleton()
    {
        return _instance != null;
    }

    void OnDestroy()
    {
        Debug.Log("MyApplication OnDestroy");
    }

    void OnApplicationPause(bool bPause)
    {
        if (false == bPause)
        {            
            // Reschedules the come-back notification on every resume, before the absence checks.
            Assets.Scripts.Notifications.NotificationController.Instance.scheduleComeBackNotification();

            //15분 지날 시 재시작 
            if ((DateTime.Now - dataTime_appFocusBackGround).TotalMinutes > 15) 
            {
                Instance.InfoManager.SetInfo("UIRootName", string.Empty);
                Debug.Log("Goto Update By BackgroundTimer");
            }
            else
            {
                // A shorter absence also counts when the calendar day changed. Paused at 23:55 and
                // resumed at 00:05 is only 10 minutes, but the DayOfYear values differ, so
                // UIRootName is still cleared.
                if (System.DateTime.Now.DayOfYear != dataTime_appFocusBackGround.DayOfYear)
                {
                    Instance.InfoManager.SetInfo("UIRootName", string.Empty);
                    Debug.Log("Goto Update By Day Over");
                }
            }

        }
        else
        {
            // Stamps the pause time that the next resume measures against.
            dataTime_appFocusBackGround = System.DateTime.Now;
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("MyApplication OnApplicationQuit");
    }

    public InfoManager InfoManager { get { return _infoManager; } }

    public NetworkManager NetworkManager { get { return _networkManager; } }

    public UserInfoManager UserInfoManager { get { return _userInfoManager; } }

    public MyEventManager MyEventManager { get { return _myEventManager; } }

    public AudioController AudioController { get { return _audioController; } }

    public bool StartLogoScene
    {
        get { return m_bStartLogoScene; }
        set { m_bStartLogoScene = value; }
    }

    public string BundleVersion { get { return _bundleVersion; } }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Set before the rest of Awake, so Debug wrapper calls and Instance lookups made during
        // setup reach this object instead of cloning another.
        _instance = this;


        DataManager.Init();
        _infoManager = new InfoManager();


        // Cloned from _audioControllerPath and parented here, so the audio controller survives
        // scene loads together with this object.
        GameObject audioControllerClone = (GameObject)Instantiate(ResourceManager.GetResource(_audioControllerPath, true));
        _audioController = audioControllerClone.GetComponent<AudioController>();
        _audioController.transform.parent = transform;

        LogManager.Init(_logLevelMask, _logWarningEnabled, _logErrorEnabled, _logExceptionEnabled);
        InitMyPoolManager();

        // HOT  Init
        Holoville.HOTween.HOTween.Init(true, true, true);
        // Frame rate is capped from the serialized _targetFrameRate (60 by default).
        Application.targetFrameRate = _targetFrameRate;
    }

    void InitMyPoolManager()
    {
    }

    void Start()
    {
        // Logs through LogManager before quitting.
        if (SystemInfo.graphicsDeviceVendor == _exceptGraphicsDeviceVendor)
        {
            LogManager.LogError("Find UnSupport Device!! Application Quit", null);
            Application.Quit();
        }
    }

    public void Initialize()
    {
    }

    public void LoadFirstLevel()
    {
        Application.LoadLevel(0);
    }

    public void LoadLevel(SceneName sceneName)
    {
        Application.LoadLevel(sceneName.ToString());
    }

    /// <summary>
    /// LoadLevelAsync and LoadLevelAdditiveAsync share the three fields below. StartCoroutine runs
    /// the coroutine up to its first yield immediately, so _sceneName and _setAsyncOperation are
    /// used during this call, while _onEnd is read only once the load completes.
    /// </summary>
    public void LoadLevelAsync(SceneName sceneName, DefaultDelegate onEnd, DelegateAsyncOperation setAsyncOperation)
    {
        _sceneName = sceneName;
        _onEnd = onEnd;

        _setAsyncOperation = setAsyncOperation;

        StartCoroutine("_LoadLevelAsync");
    }

    IEnumerator _LoadLevelAsync()
    {
        AsyncOperation async = Application.LoadLevelAsync(_sceneName.ToString());

        if (_setAsyncOperation != null)
        {
            // Gives the caller the AsyncOperation before waiting, for example to show its
            // progress.
            _setAsyncOperation(async);
        }

        yield return async;

        if (_onEnd != null)
        {
            _onEnd();
        }
    }

    public void LoadLevelAdditive(SceneName sceneName)
    {
        Application.LoadLevelAdditive(sceneName.ToString());
    }

    public void LoadLevelAdditiveAsync(SceneName sceneName, DefaultDelegate onEnd, DelegateAsyncOperation setAsyncOperation)
    {
        _sceneName = sceneName;
        _onEnd = onEnd;

        _setAsyncOperation = setAsyncOperation;

        StartCoroutine("_LoadLevelAdditiveAsync");
    }

    public IEnumerator _LoadLevelAdditiveAsync()
    {
        AsyncOperation async;
        async = Application.LoadLevelAdditiveAsync(_sceneName.ToString());

        if (_setAsyncOperation != null)
        {
            _setAsyncOperation(async);
        }
        yield return async;
        if (_onEnd != null)
        {
            _onEnd();
        }
    }

    public void StartStatusBarShieldPointTime()
    {

        // Not repeated while the countdown is already invoking; a server reply that succeeds ends
        // in DelReflashShieldPoint.
        if (!IsInvoking("CheckShieldPointTime"))
        {
            UserInfoManager.GetMyShieldReflashInfo(DelReflashShieldPoint, DelReflashShieldPointFaield);
        }

    }
    public void StopStatusBarShieldPointTime()
    {
    }

    public int STime { get; private set; }


    // 현재 스크린에 실드 포인트가 존재하는경우
    void CheckShieldPointTime()
    {
        // The whole tick is skipped while MyUICommon has no instance. lastInterval then stays
        // unchanged, so the next tick with UI present subtracts the entire gap at once.
        if (MyUICommon.Instance != null)
        {
            m_MaxEnergy = UserInfoManager.GetUserInfo().MaxEnergy;

            // 최대치의 실드랑 생성된 실드 가 다를 경우에만 체크.
            if (UserInfoManager.GetUserInfo().HasEnergy < m_MaxEnergy)
            {
                DateTime dataNow = DateTime.UtcNow;
                long timeSecondNow = dataNow.Ticks / TimeSpan.TicksPerSecond;
                // Example: lastInterval 1000 and now 1003 give a gap of 3, taking NextEnergySec
                // from 10 to 7.
                long intervalGapTime = timeSecondNow - lastInterval;

                // 다음 실드 포인트 시간을 갱신
                UserInfoManager.GetUserInfo().NextEnergySec -= (int)intervalGapTime;

                lastInterval = timeSecondNow;

                //타임 체크
                if (isShowStatusData_timeOfEnergy)
                {
                    // A negative NextEnergySec is shown as 0 rather than below zero.
                    if (0 <= UserInfoManager.GetUserInfo().NextEnergySec)
                    {
                        timeOfEnergy = UserInfoManager.GetUserInfo().NextEnergySec;
                    }
                    else
                    {
                        timeOfEnergy = 0;
                    }
                }

                // 다음 실드 포인트 생성 시간이 0 이하라면
                if (timeOfEnergy <= 0)
                {
                    // 타이머 취소
                    CancelInvoke("CheckShieldPointTime");

                    // 타이머 재설정이 필요하니, 레디시 프런예서 다시 인보크를 호출하게 끔...
                    UserInfoManager.GetMyShieldReflashInfo(DelReflashShieldPoint, DelReflashShieldPointFaield);
                }
            }

            // Refreshes the status bar on every tick, including when energy is already full.
            MyUICommon.Instance.SetStatusBarShieldPoint();
        }
    }

    /// <summary>
    /// Updates the shield notification with the server's values. A positive NextEnergySec restarts
    /// the countdown; otherwise the status bar is only refreshed.
    /// </summary>
    private void DelReflashShieldPoint()
    {
        Assets.Scripts.Notifications.NotificationController.Instance.UpdateShieldNotification(UserInfoManager.GetUserInfo().HasEnergy, DateTime.Now.AddSeconds(UserInfoManager.GetUserInfo().NextEnergySec));

        if (UserInfoManager.GetUserInfo().NextEnergySec > 0)
        {
            CheckShieldTimer();
        }
        else
        {
            MyUICommon.Instance.SetStatusBarShieldPoint();
        }
        
    }

    private void DelReflashShieldPointFaield()
    {
        Debug.Log("DelReflashShieldPointFaield!!");
    }

    /// <summary>
    /// Resets lastInterval to now before the repeating tick starts with no delay, so the first tick
    /// sees a gap near zero instead of the time since the last run.
    /// </summary>
    public void CheckShieldTimer()
    {
        DateTime time = DateTime.UtcNow;
        timeNow = time.Ticks / TimeSpan.TicksPerSecond;
        lastInterval = timeNow;
        InvokeRepeating("CheckShieldPointTime", 0, 1);
    }
    /// <summary>
    /// Returns false only when the client version is lower than the server version or a format
    /// check fails. Compares major, then minor, then patch, and the first difference decides:
    /// client 1.2.10 against server 1.3.0 stops at minor 2 &lt; 3 and returns false.
    /// </summary>
    public bool CheckVersion(string serverVersion)
    {
        Debug.Log(string.Format("CheckVersion is {0}.", _versionCheck ? "enabled" : "disabled"));

        if (!_versionCheck)
        {
            Debug.Log("Automatically returning true from VersionCheck.");
            return true;
        }

        if (string.IsNullOrEmpty(serverVersion))
        {
            Debug.LogError("MyApplication : CheckVersion : ServerVersion : is null");
            return false;
        }

        string[] clientVersion = _bundleVersion.Split('.');
        string[] serverVersions = serverVersion.Split('.');


        Debug.Log(string.Format("MyApplication : CheckVersion : client='{0}', server='{1}'.", _bundleVersion, serverVersion));

        // Client parts beyond the third are ignored, while the server string must have exactly
        // three.
        if (clientVersion.Length < 3)
        {
            Debug.LogError("MyApplication : CheckVersion : Client Version must contain at least three elements.");
            return false;
        }

        if (serverVersions.Length != 3)
        {
            Debug.LogError("MyApplication : CheckVersion : Server Version must contain exactly three elements.");
            return false;
        }


        // A part that is not an integer makes int.Parse throw FormatException, which is not caught
        // here.
        int cMaj = int.Parse(clientVersion[0]);
        int cMin = int.Parse(clientVersion[1]);
        int cPatch = int.Parse(clientVersion[2]);

        int sMaj = int.Parse(serverVersions[0]);
        int sMin = int.Parse(serverVersions[1]);
        int sPatch = int.Parse(serverVersions[2]);

        if (cMaj < sMaj)
        {
            Debug.Log(string.Format("Client major {0} less than server major {1}.", cMaj, sMaj));
            return false;
        }
        else if (cMaj > sMaj)
        {
            return true;
        }

        if (cMin < sMin)
        {
            Debug.Log(string.Format("Client minor {0} less than server minor {1}.", cMin, sMin));
            return false;
        }
        else if (cMin > sMin)
        {
            return true;
        }

        if (cPatch < sPatch)
        {
            Debug.Log(string.Format("Client patch {0} less than server patch {1}.", cPatch, sPatch));
            return false;
        }
        else if (cPatch > sPatch)
        {
            return true;
        }

        // Equal versions, such as 1.2.3 against 1.2.3, pass.
        return true;
    }

    // 마켓 업데이트
    public void GotoMarketUpdate(Action subsequent = null)
    {
        Application.OpenURL("market://details?id=com.example.runjumpsmash_goo");

        // subsequent runs as soon as the store page is requested, not after the user returns.
        if (null != subsequent) subsequent();
    }

    public void GotoMarketReview()
    {
        Application.OpenURL("market://details?id=com.example.runjumpsmashforkakaotalk_goo");
    }

    #region 씬 로드

    public void LoadSceneLogo()
    {
    }

    public void LoadSceneMain()
    {
    }

    #endregion 씬 로드

    #region ETC

    public void GameQuit()
    {
        print("Game Quit !!");
    }

    // 계정 로그아웃..
    public void LogOutUser()
    {
        // Loads the Init scene; this object persists through the load because of
        // DontDestroyOnLoad.
        Instance.LoadLevel(SceneName.Init);
    }

    public void SetStartInit(E_StartInitState eState)
    {
        // Stored before the load, so the Init scene can read it through StartInitState from the
        // surviving object.
        m_eStartInitState = eState;
        Instance.LoadLevel(SceneName.Init);
    }
    #endregion 



    #region 애널리틱스
    // 전역으로 사용하는 통계..
    public void SendDMOgameAction(string context, string action, string message = "", string type = "")
    {
        // Every analytics helper takes player_id from the current user's Wid.
        TaldaTix.Log.Game_Action(new TaldaTix.game_action
        {
            player_id = UserInfoManager.GetUserInfo().Wid.ToString(),
            context = context,
            action = action,
            message = message,
            type = type
        });
    }

    public void SendDMOinAppCurrencyAction(string currency, float amount, string type, TaldaTix.itemInfo item, string subtype, int level = 0)
    {
        TaldaTix.Log.In_App_Currency_Action(new TaldaTix.in_app_currency_action
        {
            player_id = UserInfoManager.GetUserInfo().Wid.ToString(),
            currency = currency,//HARD,SOFT,ENERGY
            amount = amount,
            type = type,//Earn or Spend
            item = item,
            level = level,//유저가 속한 레벨
            subtype = subtype//Skill,Bonus
        });
    }

    public void SendDMOCurrencyAction(string currency, float amount, string type, TaldaTix.itemInfo item, string subtype, float balance, string context = null)
    {
        // Level is always sent as 0 here, and a null context is sent as an empty string.
        InAppCurrencyActionWithContextAndBalance _param = new InAppCurrencyActionWithContextAndBalance();

        _param.player_id = UserInfoManager.GetUserInfo().Wid.ToString();
        _param.currency = currency;
        _param.amount = amount;
        _param.type = type;//Earn or Spend
        _param.item = item;
        _param.level = 0;//유저가 속한 레벨
        _param.subtype = subtype;//Skill,Bonus
        _param.balance = balance;

        _param.context = (context == null) ? string.Empty : context;

        TaldaTix.Log.In_App_Currency_Action_Balance_Context(_param);

    }

    public void SendDMOpaymentAction(string currency, string locale, float amount_paid, TaldaTix.itemInfo item, string type, string subtype)
    {
        TaldaTix.Log.Payment_Action(new TaldaTix.payment_action
        {
            player_id = UserInfoManager.GetUserInfo().Wid.ToString(),
            currency = currency,//KRW
            locale = locale,// Region/City/State/Country UAA Format
            amount_paid = amount_paid,
            item = item,
            type = type,//Success, Failure,Restore
            subtype = subtype//IOS, GooglePlay
        });
    }
    #endregion

    #region 푸시 시간 체크.
    public void SendUANotification_HeroGacha(DateTime reservation)
    {
        Debug.Log("SendUANotification_HeroGacha");

        // Initializes the push setup through AndroidMng before scheduling.
        AndroidMng.Instance().InitUrbanAirshipApID();

        ScheduleHeroGachaPush(reservation);
    }


    public void ScheduleHeroGachaPush(DateTime reservation)
    {
    }


    public void SendUANotification_HeroToken(DateTime reservation)
    {
        Debug.Log("SendUANotification_HeroToken");

        AndroidMng.Instance().InitUrbanAirshipApID();

        ScheduleHeroTokenPush(reservation);
    }


    public void ScheduleHeroTokenPush(DateTime reservation)
    {
    }

    #endregion
}
