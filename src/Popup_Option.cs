/*
 * Options popup that loads five saved on/off settings, shows each as a pair of buttons, applies
 * its effect and saves any change back to SaveManager. Show reads the BGM, SFX, SELECTMODE,
 * ATTACKMODE and PUSHMODE keys, treating a missing or empty value as "true", and hands them to
 * SetUI, which calls one setter per setting. The numbered button overrides call the same setters
 * with a fixed value. Each setter disables the chosen option's collider and shows its sprite, and
 * does the reverse for the other option, so only the unselected side can be pressed. Other buttons
 * queue confirmation popups or open external pages.
 */
using Assets.Scripts.Notifications;
using System;
using UnityEngine;

public class Popup_Option : APopup
{
    /// <summary>
    /// String map id whose text fills the social logout confirmation popup.
    /// </summary>
    public const int STRING_LOG_OUT_POPUP = 5921;
    /// <summary>
    /// String map id whose text fills the leave-game confirmation popup.
    /// </summary>
    public const int STRING_GAME_LEAVE_POPUP = 5941;
    /// <summary>
    /// Used as both the x and y local scale of the device identifier label in
    /// ShrinkDeviceIdentifierText; z stays 1.
    /// </summary>
    public const int REDUCED_LABEL_SIZE = 10;
    /// <summary>
    /// Set by Show; null when the argument is not a Popup_Option_param.
    /// </summary>
    public Popup_Option_param popup_param;

    /// <summary>
    /// Hidden by DisableAttackSelect.
    /// </summary>
    [SerializeField]
    private GameObject m_AttackSelect;
    /// <summary>
    /// Each setting has a pair of options (ON/OFF, Low/High, Left/Right), and each option has a
    /// collider that takes presses and a sprite that marks the current choice.
    /// </summary>
    [SerializeField]
    private BoxCollider m_BGMON;
    [SerializeField]
    private UISprite m_BGMON_sprite;
    [SerializeField]
    private BoxCollider m_BGMOFF;
    [SerializeField]
    private UISprite m_BGMOFF_sprite;
    [SerializeField]
    private BoxCollider m_EFSoundON;
    [SerializeField]
    private UISprite m_EFSoundON_sprite;
    [SerializeField]
    private BoxCollider m_EFSoundOFF;
    [SerializeField]
    private UISprite m_EFSoundOFF_sprite;
    [SerializeField]
    private BoxCollider m_SelectMode_Low;
    [SerializeField]
    private UISprite m_SelectMode_Low_sprite;
    [SerializeField]
    private BoxCollider m_SelectMode_High;
    [SerializeField]
    private UISprite m_SelectMode_High_sprite;
    [SerializeField]
    private BoxCollider m_AttackMode_Left;
    [SerializeField]
    private UISprite m_AttackMode_Left_sprite;
    [SerializeField]
    private BoxCollider m_AttackMode_Right;
    [SerializeField]
    private UISprite m_AttackMode_Right_sprite;
    [SerializeField]
    private BoxCollider m_NotificationMode_Left;
    [SerializeField]
    private UISprite m_NotificationMode_Left_sprite;
    [SerializeField]
    private BoxCollider m_NotificationMode_Right;
    [SerializeField]
    private UISprite m_NotificationMode_Right_sprite;
    [SerializeField]
    private GameObject m_PushNotification;
    [SerializeField]
    private UILabel m_versionText;
	[SerializeField]
	private UILabel m_UserIDText;
    /// <summary>
    /// The public labels are optional; Awake skips any that are unassigned.
    /// </summary>
    public UILabel DeviceIdentifierText;
    public UILabel GIDLabel;
	public UILabel m_SystemMiscText;
    /// <summary>
    /// Audio item that SetBGMUI starts and stops; the audioBGMName property reads and replaces it.
    /// </summary>
    [SerializeField]
    private string _audioBGMName;
    /// <summary>
    /// Format string for the version label, with the bundle version as its only argument.
    /// </summary>
    [SerializeField]
	private string _versionTextFormat;
	[SerializeField]
	private string _userIDTextFormat;

	public string audioBGMName
	{
		get
		{
			return this._audioBGMName;
		}
		set
		{
			this._audioBGMName = value;
		}
	}

    /// <summary>
    /// Fills the fixed labels once. The version label is not null-checked, so it must be assigned.
    /// The misc text depends on offline mode, and the user ID label shows the user's Wid.
    /// </summary>
    private void Awake()
	{
		m_versionText.text = string.Format(_versionTextFormat, MyApplication.Instance.BundleVersion);	
		if (m_SystemMiscText != null) {
			if (NetworkSettings.Offline) {
				m_SystemMiscText.text = "Offline Mode";
			}
			else {
				m_SystemMiscText.text = Localization.Localize("NETWORK_FEES");
			}
		}

        if (DeviceIdentifierText != null)
        {
            DeviceIdentifierText.text = AndroidMng.Instance().DeviceIdentifierHard;
        }

		if (m_UserIDText != null)
		{
			m_UserIDText.text = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid.ToString();
		}
    }

    private void ShrinkDeviceIdentifierText()
    {
        if (DeviceIdentifierText.transform != null)
        {
            DeviceIdentifierText.transform.localScale = new Vector3(REDUCED_LABEL_SIZE, REDUCED_LABEL_SIZE, 1);
        }
    }

	public void Show(object param)
	{
		this.popup_param = (param as Popup_Option_param);
		// Settings are stored as strings. An empty or missing key means the setting was never
		// saved, so it defaults to on ("true").
		string @string = SaveManager.GetString("BGM");
		if (@string == string.Empty || @string == null)
		{
			@string = "true";
		}
		string string2 = SaveManager.GetString("SFX");
		if (string2 == string.Empty || string2 == null)
		{
			string2 = "true";
		}
		string string3 = SaveManager.GetString("SELECTMODE");
		if (string3 == string.Empty || string3 == null)
		{
			string3 = "true";
		}
		string string4 = SaveManager.GetString("ATTACKMODE");
		if (string4 == string.Empty || string4 == null)
		{
			string4 = "true";
		}
        string string5 = SaveManager.GetString("PUSHMODE");
        if (string5 == string.Empty || string5 == null)
        {
            string5 = "true";
        }
        // SetUI writes every value back, so defaulted settings are saved after the first time the
        // popup opens.
        this.SetUI(@string, string2, string3, string4, string5);
	}

	/// <summary>
	/// Moves the popup queue on before destroying this object. When there is no PopupManager, the
	/// object is only destroyed.
	/// </summary>
	public void Close()
	{
		if(null != PopupManager.Instance)
		{
			PopupManager.Instance.ShowPopupNext();
			PopupManager.Instance.PopUpDestroyCount();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		// Escape, which Unity also reports for the Android back key, closes the popup the same way
		// as the cancel button.
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			this.Close();
		}
	}

	private void SetUI(string bgm, string efsound, string selectMode, string attackmode, string pushmode)
	{
		// Each setter saves its own key and touches only its own controls, so the call order does
		// not matter.
		this.SetBGMUI(bgm);
		this.SetEFSoundUI(efsound);
		this.SetSelectMode(selectMode);
		this.SetAttackMode(attackmode);
        this.SetPushMode(pushmode);
    }

	/// <summary>
	/// Any value other than exactly "true" counts as off. On sets the BGM category volume to 1 and
	/// starts the track only if no instance is already playing, so no second copy starts. Off sets
	/// the volume to 0 and stops the track only if something is playing.
	/// </summary>
	private void SetBGMUI(string bgm)
	{
		SaveManager.SetString("BGM", bgm);
		Debug.Log(bgm.Equals("true"));
		if (bgm.Equals("true"))
		{
			AudioCategory audioCategory = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("BGM");
			audioCategory.Volume = 1f;
			if (AudioController.GetPlayingAudioObjects(this._audioBGMName, true).Length < 1)
			{
				AudioController.Play(this._audioBGMName, 1f, 0f, 0f);
			}
			this.m_BGMON.enabled = false;
			this.m_BGMON_sprite.enabled = true;
			this.m_BGMOFF.enabled = true;
			this.m_BGMOFF_sprite.enabled = false;
		}
		else
		{
			AudioCategory audioCategory2 = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("BGM");
			audioCategory2.Volume = 0f;
			if (AudioController.GetPlayingAudioObjects(this._audioBGMName, true).Length >= 1)
			{
				AudioController.Stop(this._audioBGMName);
			}
			this.m_BGMON.enabled = true;
			this.m_BGMON_sprite.enabled = false;
			this.m_BGMOFF.enabled = false;
			this.m_BGMOFF_sprite.enabled = true;
		}
	}

	private void SetEFSoundUI(string efsound)
	{
		SaveManager.SetString("SFX", efsound);
		// Changes only the SFX category volume; no sounds are started or stopped here.
		if (efsound.Equals("true"))
		{
			AudioCategory audioCategory = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("SFX");
			audioCategory.Volume = 1f;
			this.m_EFSoundON.enabled = false;
			this.m_EFSoundON_sprite.enabled = true;
			this.m_EFSoundOFF.enabled = true;
			this.m_EFSoundOFF_sprite.enabled = false;
		}
		else
		{
			AudioCategory audioCategory2 = SingletonMonoBehaviour<AudioController>.Instance._GetCategory("SFX");
			audioCategory2.Volume = 0f;
			this.m_EFSoundON.enabled = true;
			this.m_EFSoundON_sprite.enabled = false;
			this.m_EFSoundOFF.enabled = false;
			this.m_EFSoundOFF_sprite.enabled = true;
		}
	}

	private void SetSelectMode(string selectMode)
	{
		SaveManager.SetString("SELECTMODE", selectMode);
		Debug.Log(selectMode.Equals("true"));
		// "true" selects High: High's collider is disabled and its sprite shown, while Low stays
		// pressable. Any other value selects Low.
		if (selectMode.Equals("true"))
		{
			this.m_SelectMode_High.enabled = false;
			this.m_SelectMode_High_sprite.enabled = true;
			this.m_SelectMode_Low.enabled = true;
			this.m_SelectMode_Low_sprite.enabled = false;
		}
		else
		{
			this.m_SelectMode_High.enabled = true;
			this.m_SelectMode_High_sprite.enabled = false;
			this.m_SelectMode_Low.enabled = false;
			this.m_SelectMode_Low_sprite.enabled = true;
		}
	}

	private void SetAttackMode(string attackmode)
	{
		SaveManager.SetString("ATTACKMODE", attackmode);
		Debug.Log(attackmode);
		// Inverted compared with the other setters: "false" marks Left, and any other string marks
		// Right. For example, "true" shows the Right sprite and enables the Left collider.
		if (attackmode.Equals("false"))
		{
			this.m_AttackMode_Left.enabled = false;
			this.m_AttackMode_Left_sprite.enabled = true;
			this.m_AttackMode_Right.enabled = true;
			this.m_AttackMode_Right_sprite.enabled = false;
		}
		else
		{
			this.m_AttackMode_Left.enabled = true;
			this.m_AttackMode_Left_sprite.enabled = false;
			this.m_AttackMode_Right.enabled = false;
			this.m_AttackMode_Right_sprite.enabled = true;
		}
		// Publishes the mode as the reverseTouch info flag, which is true only for the exact
		// string "true".
		MyApplication.Instance.InfoManager.SetInfo("reverseTouch", attackmode.Equals("true"));
	}

	private void SetPushMode(string pushmode)
	{
		SaveManager.SetString("PUSHMODE", pushmode);
		Debug.Log(pushmode);
		// "true" marks Left and schedules the comeback notification; any other value marks Right
		// and clears pending notifications.
		if (pushmode.Equals("true"))
		{
			this.m_NotificationMode_Left.enabled = false;
			this.m_NotificationMode_Left_sprite.enabled = true;
			this.m_NotificationMode_Right.enabled = true;
            this.m_NotificationMode_Right_sprite.enabled = false;
            Assets.Scripts.Notifications.NotificationController.Instance.scheduleComeBackNotification();
        }
		else
		{
			this.m_NotificationMode_Left.enabled = true;
			this.m_NotificationMode_Left_sprite.enabled = false;
			this.m_NotificationMode_Right.enabled = false;
            this.m_NotificationMode_Right_sprite.enabled = true;
            Assets.Scripts.Notifications.NotificationController.Instance.clearPendingNotifications();
        }
	}

	/// <summary>
	/// Buttons 1–8, 12 and 13 each set one setting to a fixed value: 1/2 BGM on/off, 3/4 SFX
	/// on/off, 5/6 select mode true/false, 7/8 attack mode false/true, 12/13 push false/true.
	/// </summary>
	protected override void OverridedOnBtn1()
	{
		this.SetBGMUI("true");
	}

	protected override void OverridedOnBtn2()
	{
		this.SetBGMUI("false");
	}

	protected override void OverridedOnBtn3()
	{
		this.SetEFSoundUI("true");
	}

	protected override void OverridedOnBtn4()
	{
		this.SetEFSoundUI("false");
	}

	protected override void OverridedOnBtn5()
	{
		this.SetSelectMode("true");
	}

	protected override void OverridedOnBtn6()
	{
		this.SetSelectMode("false");
	}

	protected override void OverridedOnBtn7()
	{
		this.SetAttackMode("false");
	}

	protected override void OverridedOnBtn8()
	{
		this.SetAttackMode("true");
	}

    protected override void OverridedOnBtn12()
    {
        this.SetPushMode("false");
    }

    protected override void OverridedOnBtn13()
    {
        this.SetPushMode("true");
    }

    /// <summary>
    /// Button 9 asks for confirmation before the social logout.
    /// </summary>
    protected override void OverridedOnBtn9()
	{
		this.ShowSocialLogoutPopup();
	}

    private void ShowSocialLogoutPopup()
    {
        // The text comes from the string map. RunSocialLogout is attached as Value1_del and runs
        // only when the queued popup invokes that callback.
        var item = new Popup_OK_Cancel_param();
        StringMapData data = DataManager.GetStringMapData(STRING_LOG_OUT_POPUP);
        item._contents = data.Data.ToString();
        item.Value1_del = RunSocialLogout;
        item.UpdateTransform_param = 0;
        var info = new PopupInfo(POPUPTYPE.OK_CANCEL, item);
        // Queues the confirmation and shows it immediately; this options popup is not closed here.
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
    }

    /// <summary>
    /// Buttons 10, 16 and 17 open external pages in the system browser through Application.OpenURL.
    /// </summary>
    protected override void OverridedOnBtn10()
    {
        Application.OpenURL("http://help.example");
        Debug.Log("OnBtn10");
    }

    protected override void OverridedOnBtn11()
	{
		this.ShowGameLeavePopup();
	}

    protected override void OverridedOnBtn16()
    {
		   Application.OpenURL("http://termsofuse.example/");
        Debug.Log("OnBtn16");
    }

    protected override void OverridedOnBtn17()
    {
		Application.OpenURL("http://corporate.example/corporate/pp.html");
        Debug.Log("OnBtn17");
    }

    /// <summary>
    /// Button 18 opens the referral store.
    /// </summary>
    protected override void OverridedOnBtn18()
    {
        Debug.Log("More Games! Pressed");
        ReferralStoreMgr.ShowReferralStore();
    }

    /// <summary>
    /// Built the same way as the logout confirmation, but with GameLeave as the callback.
    /// </summary>
    private void ShowGameLeavePopup()
    {
        var item = new Popup_OK_Cancel_param();
		StringMapData data = DataManager.GetStringMapData(STRING_GAME_LEAVE_POPUP);
		item._contents = data.Data.ToString();
		item.Value1_del = GameLeave;
		item.UpdateTransform_param = 0;
        var info = new PopupInfo(POPUPTYPE.OK_CANCEL, item);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
    }

	protected override void OverridedCancelBtn()
	{
		this.Close();
	}

	/// <summary>
	/// Deletes every saved key, including the settings this popup stores, then reports the logout
	/// and clears the UIRootName info.
	/// </summary>
	private void RunLogOut()
	{
		Debug.Log("LogOut");
		SaveManager.DeleteAll();
		AndroidMng.Instance().SendLogoutUser();
		MyApplication.Instance.SendDMOgameAction("all", "Account_Logout", string.Empty, string.Empty);
		MyApplication.Instance.InfoManager.SetInfo("UIRootName", string.Empty);
	}

    private void RunSocialLogout()
    {
        Debug.Log("RunSocialLogout - Logging out of social network.");
        AndroidMng.Instance().SocialLogout();
    }

	/// <summary>
	/// Asynchronous: the leave request reports back through LeaveMemberComplete or LeaveMemberFail.
	/// </summary>
	private void GameLeave()
	{
		Debug.Log("GameLeave");
		MyApplication.Instance.NetworkManager.Net_LeaveMember(new DelDataReceiveComplete(this.LeaveMemberComplete), new DelDataReceiveFail(this.LeaveMemberFail));
	}

	/// <summary>
	/// Runs only after the server accepts the leave. It clears all saved data, unregisters the user
	/// on the device side, resets UIRootName and records the account deletion.
	/// </summary>
	private void LeaveMemberComplete()
	{
		Debug.Log("LeaveMemberComplete");
		SaveManager.DeleteAll();
		AndroidMng.Instance().SendUnRegisterUser();
		MyApplication.Instance.InfoManager.SetInfo("UIRootName", string.Empty);
		MyApplication.Instance.SendDMOgameAction("all", "Account_Delete", string.Empty, string.Empty);
	}

	/// <summary>
	/// A failed leave only logs; saved data and the popup stay as they were.
	/// </summary>
	private void LeaveMemberFail()
	{
		Debug.Log("LeaveMemberFail");
	}

	/// <summary>
	/// Sends the same leave request as GameLeave, but its completion handler only sends a logout.
	/// </summary>
	private void RunGameLeave()
	{
		Debug.Log("Game Leave OK ?");
		MyApplication.Instance.NetworkManager.Net_LeaveMember(new DelDataReceiveComplete(this.RecvLeaveMemberComplete), new DelDataReceiveFail(this.RecvLeaveMemberFail));
	}

	private void RecvLeaveMemberComplete()
	{
		Debug.Log("RecvLeaveMemberComplete");
		AndroidMng.Instance().SendLogoutUser();
	}

	private void RecvLeaveMemberFail()
	{
		Debug.Log("RecvLeaveMemberFail");
	}

	/// <summary>
	/// Hides the attack-side selection object; the saved ATTACKMODE value is not changed.
	/// </summary>
	public void DisableAttackSelect()
	{
		m_AttackSelect.SetActive(false);
	}
}
