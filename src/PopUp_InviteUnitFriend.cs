/*
 * One invite-list row that stores a friend's details and runs the invite flow. The base Init hands
 * those details to SetSendRequestInvite. A tap on invite either shows an already-invited notice or
 * queues an OK/Cancel confirmation. OK calls SendInvite, which starts progress, reports the send
 * and calls the Facebook invitation through AndroidMng. Every exit after progress starts sends
 * OnBtnEndProgress: missing string data, missing social id, failure, or success. On success the
 * friend's invite info is stored.
 */
using UnityEngine;

public class PopUp_InviteUnitFriend : PopUp_InviteUnit
{
    public const int STRING_INVITATION_POPUP_BODY = 5932;
    public const int STRING_INVITATION_NETWORK_FAIL = 5911;
    public const int STRING_PATTERN_INVITE_REQUEST = 5908;

    private string iReciveName;
	private string iProviderUid;
    public string ProviderUid { get { return this.iProviderUid; } }

    /// <summary>
    /// The social identifier. -- this is the variable that's the social uid.
    /// </summary>
	public string SocialIdentifier { get; private set; }

    private int kakaoBlocked;


	private int alreadyInvite;

	void Awake()
	{
	}

    void Start()
    {
    }

	/// <summary>
	/// The base Init passes the popup's GameObject as `_messageTarget`, so progress and send
	/// messages from this row go to that popup.
	/// </summary>
	public override void SetSendRequestInvite(GameObject _messageTarget, string _name, string _ProviderUid, string socialIdentifier, int _kakaoBlocked, int _alreadyInvite)
	{
		Debug.Log(string.Format(
            "SetSendRequestInvite _name:{0} _kakaoBlocked:{1} _alreadyInvite:{2}",
            _name,
            _kakaoBlocked,
            _alreadyInvite));

		this.MessageTarget = _messageTarget;
		this.iReciveName = _name;
		this.iProviderUid = _ProviderUid;
        this.SocialIdentifier = socialIdentifier;
        this.kakaoBlocked = _kakaoBlocked;
		this.alreadyInvite = _alreadyInvite;
	}

	void PopUpMessageSendInvite ()
	{
        MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_Invite", string.Empty, string.Empty);

		Debug.Log(string.Format(
            "PopUpMessageSendInvite blocked={0}, alreadyInvited={1}",
            this.kakaoBlocked,
            this.alreadyInvite));

		// This notice passes invite20Flag true, so closing it with OK runs AlreadyInviteColor and
		// shows the button as invited.
		if(this.alreadyInvite == 1)
		{
			this.AlreadyInvitePopUp(5909, true);
			return;
        }

		if (MyApplication.Instance.UserInfoManager.GetUserInfo().InviteCount >= 20)
        {
			Debug.Log("Invitation count has reached 20-invite cap.");
		}
		
		Popup_OK_Cancel_param param = new Popup_OK_Cancel_param();
		
		StringMapData stringmap = DataManager.GetStringMapData(PopUp_InviteUnitFriend.STRING_PATTERN_INVITE_REQUEST);

		// The stored text holds literal backslash-n pairs; Replace turns each into a real newline
		// before {0} is filled with the friend's name.
		param._contents = string.Format(stringmap.Data.Replace("\\n", "\n"), iReciveName);
		// SendInvite runs only when the user confirms; Cancel ends the flow with no message sent.
		param.Value1_del = SendInvite;
		param.UpdateTransform_param = 0;
		
		PopupInfo info = new PopupInfo(POPUPTYPE.OK_CANCEL, param);
		PopupManager.Instance.Add(info);
		PopupManager.Instance.ShowPopupNext();
	}


	private void SendInvite() 
	{

		// Progress starts first so each later path can stop it; OnBtnSendInvite then reports the
		// send before the invitation's outcome is known.
		this.MessageTarget.SendMessage("OnBtnStartProgress", this);
        this.MessageTarget.SendMessage("OnBtnSendInvite", this);

        StringMapData strMapData = DataManager.GetStringMapData(PopUp_InviteUnitFriend.STRING_INVITATION_POPUP_BODY);

		if (strMapData == null)
		{
			this.MessageTarget.SendMessage("OnBtnEndProgress", this);
            Debug.LogError(string.Format("Could not find StringMap data '{0}'", PopUp_InviteUnitFriend.STRING_INVITATION_POPUP_BODY));
		}
		else
		{
            Debug.Log("Preparing Facebook invitation.");

			// Unlike the confirmation text, this message is formatted without turning backslash-n
			// pairs into newlines.
			string invitationMessage = string.Format(strMapData.Data, iReciveName);
			string socialId = this.SocialIdentifier;
			// OnBtnEndProgress is sent before this return so the progress indicator stops.
			if(socialId == null)
			{
				this.MessageTarget.SendMessage("OnBtnEndProgress", this);
				Debug.Log(string.Format(
					"Not inviting '{0}' because their social ID could not be found.",
					this.iProviderUid));
				return;
			}

			Debug.Log(string.Format(
			    "Issuing invitation to '{0}'.",
			    socialId));

			// The lambda captures the local socialId, so the result is handled for the id that was
			// actually sent.
			AndroidMng.Instance().FacebookInvitation(socialId, invitationMessage, (error, result) =>
			{
				this.HandleInvitationResult(error, result, socialId);
			});
		}
	}

	private void HandleInvitationResult(string error, string result, string socialId)
	{
		// A null or empty error counts as success; only a non-empty error string leads to the
		// failure popup.
		if(error != null && error.Length > 0)
		{
			Debug.Log(string.Format("Social invitation failed: {0}", error));
			this.ShowPopup_SocialInvitationFailed(error);
		}
		else
		{
            Debug.Log("Social invitation succeeded.");
            this.MessageTarget.SendMessage("OnBtnEndProgress", this);

            MyApplication.Instance.UserInfoManager.SetFriendInviteInfo(socialId, null, null);
        }
	}

	private void ShowPopup_SocialInvitationFailed(string error)
	{
		this.PopUpMessageSendInviteFailed();
	}

	void PopUpMessageSendInviteFailed ()
	{
		// Ends progress before the OK popup is queued, so the indicator does not stay over the
		// failure message.
		this.MessageTarget.SendMessage("OnBtnEndProgress", this);
		Debug.Log("Invite Failed!!");
		
		Popup_OK_param param = new Popup_OK_param();
		param._contents = DataManager.GetStringMapData(PopUp_InviteUnitFriend.STRING_INVITATION_NETWORK_FAIL).Data;
		param.Value1_del = null;
		param.UpdateTransform_param = 0;
		PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
		PopupManager.Instance.Add(info);
		PopupManager.Instance.ShowPopupNext();
	}

	void AlreadyInvitePopUp(int stringMapID, bool invite20Flag)
	{
		Popup_OK_param param = new Popup_OK_param();
		
		StringMapData stringmap = DataManager.GetStringMapData(stringMapID);
		param._contents = string.Format(stringmap.Data.Replace("\\n", "\n"), iReciveName);
		
		// When the flag is false, Value1_del stays unset and closing the popup leaves the button
		// as it is.
		if(invite20Flag)
		{
			param.Value1_del = AlreadyInviteColor;
		}
		
		param.UpdateTransform_param = 0;
		
		PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
		PopupManager.Instance.Add(info);
		PopupManager.Instance.ShowPopupNext();
	}

	void AlreadyInviteColor()
	{
		SetInviteBtn(1);
	}

	void PopUpMessageSendInviteSuccess()
	{
		this.MessageTarget.SendMessage("OnBtnEndProgress", this);
		FriendsInvite.Instance.UpdateInviteCount();
	}

	void InviteComplete()
	{
		FriendsInvite.Instance.ShowInvite();
	}

	void InviteFail()
	{
	}

	void AlreadyFriendInvite()
	{
	}


	public void DestroyOnUint()
	{
		GameObject.Destroy(gameObject);
	}
}
