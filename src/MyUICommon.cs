/*
 * Shared lobby frame over three switchable UI roots: the main lobby, the hero store and the ready
 * lobby. It loads their scenes in Awake, picks which root shows in Start, and swaps roots through
 * ShowUIRoot. It keeps the status bar (gold, crystal, shield points, gift badge) in step with the
 * user info held by MyApplication. It applies and saves the sound and control options kept by
 * SaveManager and owns the lobby BGM handle. PlayGameServices sign-in state is polled every frame,
 * so the sign-in/out button and the achievement and leaderboard buttons follow it.
 */
using UnityEngine;

public class MyUICommon : MyUIRoot
{
    #region Variables

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this object wakes and
    /// after it is destroyed.
    /// </summary>
    static MyUICommon _instance;

    [SerializeField]
    MyUIMainLobbyShieldPoint _uiShieldPoint;
    [SerializeField]
    MyUIMainLobbyGold _uiGold;
    [SerializeField]
    MyUIMainLobbyCrystal _uiCrystal;
    [SerializeField]
    MyUIMainLobbyMail _uiMail;
    [SerializeField]
    UILabel _uiCountBadge;

    [SerializeField]
    UIButton _AchieveButton;
    [SerializeField]
    UIButton _LeaderboardButton;

    [SerializeField]
    GameObject _GoogleBackground;

    [SerializeField]
    GameObject _LogOutButton;

    [SerializeField]
    UnityEngine.BoxCollider _uiCollider;

    [SerializeField]
    string _audioBGMName;
    /// <summary>
    /// Handle of the BGM started by OnPlay; null when nothing has been started or after OnStop.
    /// </summary>
    AudioObject _audioObject = null;

    /// <summary>
    /// The root currently shown. ShowUIRoot disables it before replacing it, so Start must have set
    /// it before the first ShowUIRoot call.
    /// </summary>
    MyUIRoot _currUIRoot;

    /// <summary>
    /// Starts true so that Update reacts only to a change. If the user is signed in at Start
    /// nothing is touched; if not, Start greys the buttons and sets this false.
    /// </summary>
    bool _wasSignedIn = true;
    #endregion

    #region Properties

    public static MyUICommon Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region Unity

    /// <summary>
    /// Runs the option and data setup first, then asks MyApplication to load the four lobby scenes
    /// additively.
    /// </summary>
    void Awake()
    {
        _instance = this;
        DefaultOptionSet();
        DefaultDataSet();

        MyApplication.Instance.LoadLevelAdditive(SceneName.MainLobby);
        MyApplication.Instance.LoadLevelAdditive(SceneName.HeroStore);
        MyApplication.Instance.LoadLevelAdditive(SceneName.ReadyLobby);
        MyApplication.Instance.LoadLevelAdditive(SceneName.PopUp);
    }

    /// <summary>
    /// Reads the Instance of MyUIMainLobby, MyUIHeroStore and MyUIReadyLobby, so all three must
    /// exist by the time Start runs.
    /// </summary>
    void Start()
    {
        string uiRootName = (string)MyApplication.Instance.InfoManager.RemoveInfo("UIRootName");
        // Any value other than the hero store and ready lobby names, including null, falls through
        // to the main lobby branch.
        if ("MyUIHeroStore" == uiRootName)
        {
            _currUIRoot = MyUIHeroStore.Instance;
            MyUIMainLobby.Instance.DisableImmediate();
            MyUIReadyLobby.Instance.DisableImmediate();
        }
        else if ("MyUIReadyLobby" == uiRootName)
        {
            _currUIRoot = MyUIReadyLobby.Instance;
            MyUIMainLobby.Instance.DisableImmediate();
            MyUIHeroStore.Instance.DisableImmediate();
        }
        else
        {
            _currUIRoot = MyUIMainLobby.Instance;
            MyUIHeroStore.Instance.DisableImmediate();
            MyUIReadyLobby.Instance.DisableImmediate();
        }

        SetStatusBarCashInfo();

        SetStatusBarShieldPoint();

        // A gift count below 1 hides the badge; otherwise the count is shown, so 3 shows "3".
        if (MyApplication.Instance.UserInfoManager.GetUserInfo().GiftCount < 1)
        {
            _uiCountBadge.enabled = false;
        }
        else
        {
            _uiCountBadge.enabled = true;
            _uiCountBadge.text = MyApplication.Instance.UserInfoManager.GetUserInfo().GiftCount.ToString();
        }

        // Only the signed-out case is handled here. The signed-in look is whatever the scene holds
        // until Update sees a transition.
        if (!PlayGameServices.isSignedIn())
        {
            DisableLogOutBtn();
            _AchieveButton.GetComponent<UIButton>().isEnabled = false;
            _LeaderboardButton.GetComponent<UIButton>().isEnabled = false;

            _wasSignedIn = false;
        }

		MyApplication.Instance.StartStatusBarShieldPointTime();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Disables the current root before enabling the new one; passing the root already shown
    /// disables and then re-enables it.
    /// </summary>
    public void ShowUIRoot(MyUIRoot uiRoot)
    {
        _currUIRoot.Disable();

        _currUIRoot = uiRoot;

        _currUIRoot.Enable();
    }

    /// <summary>
    /// Same rule as in Start; call it after the gift count changes so the badge follows.
    /// </summary>
    public void SetGiftCountBadge()
    {
        if (MyApplication.Instance.UserInfoManager.GetUserInfo().GiftCount < 1)
        {
            _uiCountBadge.enabled = false;
        }
        else
        {
            _uiCountBadge.enabled = true;

            _uiCountBadge.text = MyApplication.Instance.UserInfoManager.GetUserInfo().GiftCount.ToString();
        }
    }

    public void SetStatusBarCashInfo()
    {
        _uiGold.SetGold(MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney);
        _uiCrystal.SetCrystal(MyApplication.Instance.UserInfoManager.GetUserInfo().Cash);
    }

    /// <summary>
    /// Reads the energy count and remaining time from MyApplication. They reach the widget only
    /// when the network manager reports energy as enabled; otherwise the widget keeps its last
    /// values.
    /// </summary>
    public void SetStatusBarShieldPoint()
    {
        int currPoint = MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy;
        int remainTime = MyApplication.Instance.timeOfEnergy;

        if (MyApplication.Instance.NetworkManager.IsEnergyEnabled())
        {
            _uiShieldPoint.SetPoint(currPoint);
            _uiShieldPoint.SetPointRemainTime(remainTime);
        }
    }

    /// <summary>
    /// Each buy, help, mail and option handler first sends a tap event through SendDMOgameAction,
    /// then opens its popup.
    /// </summary>
    void OnBtnBuyShieldPoint(GameObject btnObj)
    {
		MyApplication.Instance.SendDMOgameAction("all", "GUI_Tap_EnergyCharge", string.Empty, string.Empty );
        PopupManager.Instance.DefaultBuyShieldPopUp();
    }

    void OnBtnBuyGold(GameObject btnObj)
    {
		MyApplication.Instance.SendDMOgameAction("all", "GUI_Tap_GoldCharge", string.Empty, string.Empty );
        PopupManager.Instance.DefaultBuyGoldPopUp();
    }

    void OnBtnBuyCrystal(GameObject btnObj)
    {
        Debug.Log("OnBtnBuyCrystal");
        MyApplication.Instance.SendDMOgameAction("all", "GUI_Tap_CrystallCharge", string.Empty, string.Empty );
        PopupManager.Instance.DefaultBuyCash();
    }

    void OnBtnHelp(GameObject btnObj)
    {
        MyApplication.Instance.SendDMOgameAction("all", "GUI_Tap_Help", string.Empty, string.Empty );
        HelpPopup.Instance.ShowHelp();
    }

    void OnBtnMail(GameObject btnObj)
    {
        MyApplication.Instance.SendDMOgameAction("all", "GUI_Tap_Mail", string.Empty, string.Empty );
        MailBox.Instance.Show_MailList();
    }

    void OnBtnOption(GameObject btnObj)
    {
        LogManager.Log(LogLevel.temp, "OnBtnOption");
        MyApplication.Instance.SendDMOgameAction("all", "GUI_Tap_Option", string.Empty, string.Empty );
        Popup_Option_param param = new Popup_Option_param();
        // The option popup is queued with PopupManager, then ShowPopupNext displays the next
        // queued popup.
        PopupInfo newPopupInfo = new PopupInfo(POPUPTYPE.OPTION, param);
        PopupManager.Instance.Add(newPopupInfo);
        PopupManager.Instance.ShowPopupNext();
    }

    /// <summary>
    /// Acts as a toggle: it signs out when signed in and signs in otherwise. The button's look
    /// changes later, in Update, once the state actually differs.
    /// </summary>
    void OnBtnLogOut(GameObject btnObj)
    {
        if (PlayGameServices.isSignedIn())
        {
            AndroidOptOut();
        }
        else
        {
            AndroidOptIn();
        }
    }

    void AndroidOptOut()
    {
        // The saved opt-in flag is cleared on sign-out and set to 1 on sign-in, so the stored
        // value follows the last press.
        PlayerPrefs.DeleteKey("RJS_GPG_DID_OPT_IN");
        PlayGameServices.signOut();
    }

    void AndroidOptIn()
    {
        PlayerPrefs.SetInt("RJS_GPG_DID_OPT_IN", 1);
        PlayGameServices.authenticate();
    }

    /// <summary>
    /// Turns the button into its sign-in form: sign-in sprite, white label and enter-game text.
    /// EnableLogOutBtn is the sign-out form with a black label. Both expect children named
    /// Background and Label under _LogOutButton.
    /// </summary>
    void DisableLogOutBtn()
    {
        GameObject background = _LogOutButton.transform.FindChild("Background").gameObject;
        background.GetComponent<UISprite>().spriteName = "GoogleSignIn";

        GameObject label = _LogOutButton.transform.FindChild("Label").gameObject;
        label.GetComponent<UILabel>().color = new Color(1, 1, 1);
        label.GetComponent<UILabel>().text = Localization.Localize("BUTTON_ENTER_GAME");
    }

    void EnableLogOutBtn()
    {
        GameObject background = _LogOutButton.transform.FindChild("Background").gameObject;
        background.GetComponent<UISprite>().spriteName = "GoogleSignOut";

        GameObject label = _LogOutButton.transform.FindChild("Label").gameObject;
        label.GetComponent<UILabel>().color = new Color(0, 0, 0);
        label.GetComponent<UILabel>().text = Localization.Localize("BUTTON_LEAVE_GAME");
    }

    void OnBtnAchieve(GameObject btnObj)
    {
        PlayGameServices.showAchievements();
    }

    void OnBtnLeaderboards(GameObject btnObj)
    {
        PlayGameServices.showLeaderboards();
    }
    
    /// <summary>
    /// Polls sign-in each frame and changes the buttons only when the state differs from
    /// _wasSignedIn, so a change made by OnBtnLogOut or elsewhere shows on the next frame.
    /// </summary>
    void Update()
    {
        if (PlayGameServices.isSignedIn() && !_wasSignedIn)
        {
            EnableLogOutBtn();
            _AchieveButton.GetComponent<UIButton>().isEnabled = true;
            _LeaderboardButton.GetComponent<UIButton>().isEnabled = true;

            _wasSignedIn = true;
        }
        else if (!PlayGameServices.isSignedIn() && _wasSignedIn)
        {
            DisableLogOutBtn();
            _AchieveButton.GetComponent<UIButton>().isEnabled = false;
            _LeaderboardButton.GetComponent<UIButton>().isEnabled = false;

            _wasSignedIn = false;
        }
    }

    void DefaultDataSet()
    {
        // Stores the user's current agent, cast to CharacterType, under StartCharacterType in the
        // shared info store.
        MyApplication.Instance.InfoManager.SetInfo("StartCharacterType", (CharacterType)MyApplication.Instance.UserInfoManager.GetUserInfo().CurrentAgent);
    }

    // 디폴트 옵션 셋
    void DefaultOptionSet()
    {
        // An empty or null saved value means the option was never stored. BGM, SFX and select mode
        // then default to "true", and attack mode to "false". SetUI writes all four back, so the
        // defaults are saved from the first run.
        string BGM = SaveManager.GetString("BGM");
        if (BGM == string.Empty || BGM == null) BGM = "true";

        string SFX = SaveManager.GetString("SFX");
        if (SFX == string.Empty || SFX == null) SFX = "true";

        string BOOST = SaveManager.GetString("SELECTMODE");
        if (BOOST == string.Empty || BOOST == null) BOOST = "true";

        string ATTACK = SaveManager.GetString("ATTACKMODE");
        if (ATTACK == string.Empty || ATTACK == null) ATTACK = "false";

        SetUI(BGM, SFX, BOOST, ATTACK);
    }

    /// <summary>
    /// After applying the options it starts the BGM unless a clip is already playing; IsPlaying
    /// also returns false when the handle is null.
    /// </summary>
    void SetUI(string bgm, string efsound, string selectMode, string attackmode)
    {
        SetBGMUI(bgm);
        SetEFSoundUI(efsound);
        SetSelectMode(selectMode);
        SetAttackMode(attackmode);

        if (IsPlaying() == false)
            OnPlay();
    }

    void SetBGMUI(string bgm)
    {
        SaveManager.SetString("BGM", bgm);

        // Only the exact string "true" turns the category on at volume 1; any other value, such as
        // "false" or "True", sets volume 0.
        if (string.Equals(bgm, "true") == true)
        {
            AudioCategory cat = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("BGM");
            cat.Volume = 1.0f;
        }
        else
        {
            AudioCategory cat = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("BGM");
            cat.Volume = 0.0f;
        }
    }

    void SetEFSoundUI(string efsound)
    {
        SaveManager.SetString("SFX", efsound);

        if (string.Equals(efsound, "true") == true)
        {
            AudioCategory cat = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("SFX");
            cat.Volume = 1.0f;
        }
        else
        {
            AudioCategory cat = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("SFX");
            cat.Volume = 0.0f;
        }
    }

    void SetSelectMode(string selectMode)
    {
        SaveManager.SetString("SELECTMODE", selectMode);
    }

    void SetAttackMode(string attackmode)
    {
        SaveManager.SetString("ATTACKMODE", attackmode);
        
        // Stored as a bool: reverseTouch is true only when attack mode is the string "true".
        MyApplication.Instance.InfoManager.SetInfo("reverseTouch", string.Equals(attackmode, "true"));
    }

    /// <summary>
    /// Replaces the stored handle without stopping any clip started earlier.
    /// </summary>
    public void OnPlay()
    {
        _audioObject = AudioController.Play(_audioBGMName);
    }

    public AudioObject AudioObject
    {
        get
        {
            return _audioObject;
        }
    }

    public void OnStop()
    {
        // Does nothing when no handle is held. The handle is cleared after stopping, so IsPlaying
        // then returns false.
        if (null == _audioObject) return;

        _audioObject.Stop();
        _audioObject = null;
    }

    public bool IsPlaying()
    {
        if (null == _audioObject) return false;

        return _audioObject.IsPlaying();
    }

    /// <summary>
    /// StartCollider and EndCollider switch the lobby's box collider on and off.
    /// </summary>
    public void StartCollider()
    {
        _uiCollider.enabled = true;
    }

    public void EndCollider()
    {
        _uiCollider.enabled = false;
    }

    #endregion
}
