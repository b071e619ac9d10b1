/*
 * Singleton controller that opens the friend-invite popup and fills it with one row per social
 * friend. ShowInvite starts the shared UI collider, builds the list only once unless a reset is
 * asked for, and activates the popup objects. UpdateFriendsListInfo clears the old rows, flags
 * friends found in the stored invite list and adds rows across several frames. When an invite is
 * sent, OnBtnSendInviteSuccess arrives by SendMessage, records the friend in the invite list and
 * switches that row's button. Closing, by button or Escape, ends the collider and hides
 * `_Invite2`.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FriendsInvite : MyUIRoot
{
	/// <summary>
	/// 싱글턴 인스턴스
	/// </summary>
	static FriendsInvite _instance;
	/// <summary>
	/// 싱글턴 인스턴스에 접근하기 위한 Getter
	/// </summary>
	public static FriendsInvite Instance { get { return _instance; } }

	/// <summary>
	/// 초대 팝업 객체
	/// </summary>
	[SerializeField]
	PopUp_Invite _Invite;

	[SerializeField]
	private GameObject _Invite2;

	/// <summary>
	/// 초대 보상 알림 팝업
	/// </summary>
	[SerializeField]
	private GameObject _inviteBonusPopup;

	/// <summary>
	/// Becomes true once a build has started, so later ShowInvite calls keep the existing rows
	/// unless InviteInfoDataInit is given bReset true.
	/// </summary>
	bool _bCreateFriendsList;

	void Awake()
	{
		_instance = this;
	}

    void Start()
	{
	}

	void OnDestroy()
	{
		// Clearing the static makes Instance return null once this object is gone.
		_instance = default(FriendsInvite);
	}

	/// <summary>
	/// 친구 목록을 다시 만든다
	/// </summary>
	public void InviteInfoDataInit(bool bReset)
	{
        // A rebuild goes ahead when bReset is true or when no list has been built yet; otherwise
        // the call only logs.
        if (bReset == false && _bCreateFriendsList)
        {
            Debug.LogError("FriendList Aleady Created : Refresh = Reset Argument TRUE");
            return;
        }

        _bCreateFriendsList = true;

        // The string overload of StopCoroutine stops only coroutines started by name, so
        // StartCoroutine must also use the name; this ends a half-finished build before a new one
        // begins.
        StopCoroutine("UpdateFriendsListInfo");
        StartCoroutine("UpdateFriendsListInfo");
	}

	/// <summary>
	/// 초대 팝업을 보여준다. 팝업 초기화도 여기서 수행한다。
	/// </summary>
    public void ShowInvite()
	{
		MyUICommon.Instance.StartCollider();
		InviteInfoDataInit(false);
		_Invite2.SetActive(true);
		_Invite.Show();
		UpdateInviteCount();
	}

    public void UpdateInviteCount()
    {
    }

    void OnBtnDisablePopUp(GameObject btnObj) 
	{
		LogManager.Log(LogLevel.temp, "OnBtnStartGame");	
	}

	public IEnumerator UpdateFriendsListInfo()
	{
        // Clearing first keeps a reset from leaving the previous build's rows beside the new ones.
        this._Invite.ClearInviteUnits();

        List<SocialFriend> friends = MyApplication.Instance.UserInfoManager.GetSocialFriends();
        InviteListInfo alreadyInvited = MyApplication.Instance.UserInfoManager.GetInviteListInfo();
        int position = 0;

        foreach (SocialFriend friend in friends)
        {
            // Scans the whole invite list once per friend, so the work grows with friends times
            // invited entries.
            if (this.FriendWasAlreadyInvited(friend, alreadyInvited))
            {
                friend.AlreadyInviteBlocked = 1;
            }

            // Position counts every friend, including one that AddInviteUnit skips, so friends A,
            // the user, B get rows named "00" and "02".
            this._Invite.AddInviteUnit(friend, position);
            position++;
            // Yields one frame per friend, so rows are instantiated over several frames instead of
            // all at once.
            yield return 0;
        }

		yield break;
	}

    private bool FriendWasAlreadyInvited(SocialFriend friend, InviteListInfo invited)
    {
        for (int i = 0; i < invited.Count(); ++i)
        {
            string invitedUid = invited.GetInviteListInfo(i);
            if (friend.MatchSocial(invitedUid))
            {
                return true;
            }
        }
        return false;
    }

    private void OnBtnSendInviteSuccess(string identifier)
    {
        Debug.Log(string.Format(
            "OnBtnSendInviteSuccess({0})",
            identifier));

        UpdateInviteCount();

        List<SocialFriend> socialFriends = MyApplication.Instance.UserInfoManager.GetSocialFriends();
        // Find yields null when no friend matches, and then nothing below runs.
        SocialFriend friend = socialFriends.Find(f => { return f.MatchSocial(identifier); });
        Debug.Log("Found social friend.");
        
        if (friend != null)
        {
            friend.AlreadyInviteBlocked = 1;
            // "UNKNOWN" is the value PopUp_Invite sends when a row has no social identifier; the
            // invite list stores ProviderUid while the row is located by identifier.
            if (identifier != null && !"UNKNOWN".Equals(identifier))
            {
                Debug.Log("Adding invite list info.");
                MyApplication.Instance.UserInfoManager.AddInviteListInfo(friend.ProviderUid);
                Debug.Log("Blanking out invite button.");
                this._Invite.OnBtnSendInviteBlocked(identifier);
            }
        }
    }

	public void OnBtnDisableInvitePopUp()
	{
		MyUICommon.Instance.EndCollider();
        _Invite2.SetActive(false);
	}

    void Update()
    {
        // GetKeyDown is true only on the frame the key is pressed, so the close handler runs once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.OnBtnDisableInvitePopUp();
        }
    }
}
