using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup that owns the invite rows; _uiUnits is kept in step with the children it adds to the grid.
/// </summary>
public class PopUp_Invite : MyUIRoot
{
	/// <summary>
	/// 이름표시 라벨
	/// </summary>
	[SerializeField]
	private UILabel _nameLabel;

	/// <summary>
	/// 팝업 UI 유닛
	/// </summary>
	[SerializeField]
	private PopUp_InviteUnitFriend _InviteUnitFriendAsset;
		
	/// <summary>
	/// 팝업 UI유닛들을 포함하는 컨테이너
	/// </summary>
	[SerializeField]
	private MyNGUIGrid _heroListGrid;

	/// <summary>
	/// 팝업 UI유닛내부 스크롤을 위한 드래그 카메라
	/// </summary>
	[SerializeField]
	private UIDraggableCameraForMainLobby _giftCamera;

	[SerializeField]
	Popup_ProgressManager progress;

	/// <summary>
	/// 에셋으로부터 인스턴스화 된 팝업 UI 유닛 목록
	/// </summary>
	private List<PopUp_InviteUnit> _uiUnits = new List<PopUp_InviteUnit>();

	/// <summary>
	/// 친구 초대 팝업을 보여준다.
	/// </summary>
	public void Show()
	{
		OnMyEnable();
		gameObject.SetActive(true);	
		_heroListGrid.Reposition();
	}

	/// <summary>
	/// 팝업 UI 유닛을 반환
	/// </summary>
	/// <param name="index">.</param>
	public PopUp_InviteUnit GetInviteUnit(int index)
	{
		return _uiUnits[index];
	}

	/// <summary>
	/// 팝업 UI 유닛 목록에 대한 Enumerator 반환
	/// </summary>
	public IEnumerator GetInviteUnitsEnumerator()
	{
		return _uiUnits.GetEnumerator();
	}

	/// <summary>
	/// 팝업 초기화
	/// </summary>
	void Awake()
	{
		//binding -> Asset에 인스턴스가 있는 상태에서 Awake.Start 문제없이 작동하도록 인스턴스 하나 지운다. 
		foreach(Transform element in _heroListGrid.transform)
		{
			GameObject.Destroy(element.gameObject);
		}
		OnMyDisable();
	}

	/// <summary>
	/// 팝업 UI 유닛 목록을 초기화
	/// </summary>
	public void ClearInviteUnits()
	{
		// Only units in _uiUnits are destroyed; any other grid children stay.
		foreach (PopUp_InviteUnit unit in _uiUnits)
		{
			GameObject.Destroy(unit.gameObject);
		}
		_uiUnits.Clear();
	}

	/// <summary>
	/// 팝업 UI 유닛을 생성하고 팝업 UI 유닛 목록에 추가
	/// </summary>
	/// <param name="friend">친구정보.</param>
	/// <param name="position">목록 내 순서.</param>
	public void AddInviteUnit(SocialFriend friend, int position)
	{
		PopUp_InviteUnit unit = BuildInviteListUnit(friend, position);
		// A null unit means the friend is the player, so no row is added and position still
		// advances in the caller.
		if (unit == null)
			return;

		unit.transform.parent = _heroListGrid.transform;
		// z of -8 puts the row in front of the grid plane; the grid sets x and y on Reposition.
		unit.transform.localPosition = new Vector3(0.0f, 0.0f, -8.0f);
		unit.transform.localScale = Vector3.one;
		// "{0:00}" pads to two digits, e.g. position 3 gives "03", so names sort in order up to
		// 99.
		unit.gameObject.name = string.Format("{0:00}", position);
		
		this._uiUnits.Add(unit);

		_heroListGrid.Reposition();
	}

	/// <summary>
	/// 팝업 UI 유닛 생성
	/// </summary>
	/// <param name="friend">친구정보.</param>
	/// <param name="position">목록 내 순서.</param>
	PopUp_InviteUnit BuildInviteListUnit(SocialFriend friend, int position)
	{
		//내 친구를 초대하는 유닛 리스트를 만들기 때문에 자기 자신을 제거해줘야 한다.
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		// The player can be in their own friend list, so that entry is skipped.
		if (friend.MatchUser(userInfo))
		{
			return null;
		}

		PopUp_InviteUnit asset = _InviteUnitFriendAsset;
		
		PopUp_InviteUnit unit = (PopUp_InviteUnit)GameObject.Instantiate(asset);
		unit.MessageTarget = this.MessageTarget;
		unit.UIDragCamera.draggableCamera = _giftCamera;

		unit.Init(this.gameObject, friend, position);

		return unit;
	}

	/// <summary>
	/// 팝업 UI 친구 초대 유닛에 대한 초대 보내기 버튼 클릭에 대한 대리자
	/// </summary>
	/// <param name="unit">.</param>
	void OnBtnSendInvite(PopUp_InviteUnitFriend unit)
	{
        // A null identifier becomes "UNKNOWN" so the receiver always gets a string.
        string identifier = unit.SocialIdentifier == null ? "UNKNOWN" : unit.SocialIdentifier;

		this.MessageTarget.SendMessage("OnBtnSendInviteSuccess", identifier);
	}

    public void OnBtnSendInviteBlocked(string social)
    {
        if (social == null)
        {
            return;
        }

        // The cast needs every unit in the list to be a PopUp_InviteUnitFriend, otherwise it
        // throws InvalidCastException.
        foreach (PopUp_InviteUnitFriend unit in this._uiUnits)
        {
            if (social.Equals(unit.SocialIdentifier))
            {
                unit.SetInviteBtn(1);
            }
        }
    }

	public void OnBtnStartProgress()
	{
		progress.StartProgressScen();
	}

	public void OnBtnEndProgress()
	{
		progress.StopProgressScene();
	}

	/// <summary>
	/// 친구 초대 팝업을 숨긴다
	/// </summary>
	void OnBtnDisableInvitePopUp()
	{
		FriendsInvite.Instance.OnBtnDisableInvitePopUp();
		gameObject.SetActive(false);
	}
}
