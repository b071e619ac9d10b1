using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base row for a friend in the invite list; SetSendRequestInvite is the hook a subclass overrides.
/// </summary>
public class PopUp_InviteUnit : MyUI
{
	[SerializeField]
	private UILabel _nameLabel;

	[SerializeField]
	private MyNGUIDragCamera _uiDragCamera;

	/// <summary>
	/// 초대 보내기 버튼.
	/// </summary>
	[SerializeField]
	GameObject _InviteBtn;

	/// <summary>
	/// 내 친구 텍스쳐 
	/// </summary>
	[SerializeField]
	UITexture _profileTexture;

	/// <summary>
	/// 내 친구 프로필 이미지 텍스쳐 마스크용 텍스쳐
	/// </summary>
	[SerializeField]
	GameObject _FaceBase;

	/// <summary>
	///  친구확인 전 버튼
	/// </summary>
	[SerializeField]
	GameObject _OnPanel;

	/// <summary>
	/// 친구확인 후 버튼
	/// </summary>
	[SerializeField]
	GameObject _OFFPanel;

	string _InviteFaceURL;

	public MyNGUIDragCamera UIDragCamera { get { return _uiDragCamera; } }

    public void Init(GameObject go, KakaoFriendUnitInfo info, int rank)
    {
		SetImgUrl(info.ImgUrl);
		SetRank(rank);
		SetName(info.NickName);
        // Any value other than 1 counts as not invited.
        int alreadyInvite = info.AlreadyInviteBlocked == 1 ? 1 : 0;
		SetInviteBtn(alreadyInvite);
		// This overload passes ProviderUid as the social identifier too.
		SetSendRequestInvite(go, info.NickName, info.ProviderUid, info.ProviderUid, info.Blocked, info.AlreadyInviteBlocked);

		if(string.IsNullOrEmpty(_InviteFaceURL) == false)
		{
			StartCoroutine(SetTextureInvite());
		}
    }

	public void Init(GameObject gobj, SocialFriend friend, int position)
	{
		SetImgUrl(friend.ImgUrl);
		SetRank(position);
		SetName(friend.NickName);

		// Only the exact value 1 shows the invited state.
		if (friend.AlreadyInviteBlocked == 1)
		{
			SetInviteBtn(1);
		}
		else
		{
			SetInviteBtn(0);
		}

		SetSendRequestInvite(gobj, friend.NickName, friend.ProviderUid, friend.SocialIdentifier, friend.Blocked, friend.AlreadyInviteBlocked);

		Debug.Log(friend.NickName + ", has the faceURL: " + _InviteFaceURL);

        // The picture is fetched only when a URL is set; otherwise the row keeps its default face.
        if (this.HasInviteFaceURL())
        {
			StartCoroutine(this.SetTextureInvite());
		}
	}

    public bool HasInviteFaceURL()
    {
        return string.IsNullOrEmpty(_InviteFaceURL) == false;
    }

	/// <summary>
	/// 랭킹 순위 설정, 미구현
	/// </summary>
	/// <param name="rank">Rank.</param>
	public void SetRank(int rank)
	{
	}

	public void SetName(string name)
	{
		_nameLabel.text = name;
	}

	/// <summary>
	/// 친구 초대하기 버튼 상태 처리 
	/// 요청을 보냈으면, 요청완료, 
	/// 요청을 보낸 적이 없으면, 초대보내기
	/// </summary>
	/// <param name="_Invite"></param>
    public void SetInviteBtn(int _Invite)
	{
        Debug.Log("Already Invite? : " + _Invite);

		// 1 shows the invited panel and every other value shows the invite panel.
		if(_Invite == 1)//초대 시켰으면 출력
		{
			_OnPanel.SetActive(false);
			_OFFPanel.SetActive(true);
		}
		else
		{
			_OnPanel.SetActive(true);
			_OFFPanel.SetActive(false);
		}
	}
  
	/// <summary>
	/// 카카오 이미지 주소를 멤버변수에 할당한다
	/// </summary>
	/// <param name="_ImgUrl">Image URL.</param>
	public void SetImgUrl(string _ImgUrl)
	{
		_InviteFaceURL = _ImgUrl;
        Debug.Log(_InviteFaceURL);
	}

	/// <summary>
	/// 프로필 이미지를 설정한다 
	/// </summary>
	/// <returns>.</returns>
	IEnumerator SetTextureInvite()
	{
		Debug.Log("SetTextureInvite : _InviteFaceURL : " + _InviteFaceURL);

		WWW www = new WWW(_InviteFaceURL);

		yield return www;

		// On a failed download the texture and the mask stay as they were and no error is shown.
		if (www.error == null)
		{
			_profileTexture.mainTexture = www.texture;

			// The mask is hidden only once a real picture is set.
			if (null != _FaceBase)
			{
				_FaceBase.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 친구 초대 보내기를 처리한다. - 미구현. b-virtual 메서드
	/// </summary>
	/// <param name="go">.</param>
	/// <param name="_name">.</param>
	/// <param name="_ProviderUid">social id</param>
	/// <param name="_alreadyInvite">.</param>
	virtual public void SetSendRequestInvite(GameObject go, string _name, string _ProviderUid, string socialIdentifier, int kakaoBlocked, int _alreadyInvite)
	{
	}
}
