using UnityEngine;

/// <summary>
/// Gift mail row; accepting asks the server and on success tells the popup to credit the gift and
/// remove the row.
/// </summary>
public class PopUp_MailBoxUnit : MyUI
{
	/// <summary>
	/// 보낸이 표시를 위한 라벨
	/// </summary>
	[SerializeField]
	private UILabel _nameLabel;
	
	/// <summary>
	/// 도착일 표기를 위한 라벨
	/// </summary>
	[SerializeField]
	private UILabel _dateTimeLabel;
	
	/// <summary>
	/// 선물 내역을 위한 라벨
	/// </summary>
	[SerializeField]
	private UILabel _contentLabel;
	
	/// <summary>
	/// 스크롤을 위한 드래그 카메라
	/// </summary>
	[SerializeField]
	private MyNGUIDragCamera _uiDragCamera;
	
	/// <summary>
	/// 선물 순번
	/// </summary>
	private int _Sequence;
	
	/// <summary>
	/// 선물 순번 Getter 
	/// </summary>
	public int Sequence 
	{ 
		get {return _Sequence; }
		set {_Sequence = value; }
	}
	
	/// <summary>
	/// 보상 유형
	/// </summary>
	private int _ItemType;
	
	/// <summary>
	/// 선물 유형 Getter
	/// </summary>
	public int ItemType
	{
		get { return _ItemType; }
		set { _ItemType = value; }
	}
	
	/// <summary>
	/// 선물 수량
	/// </summary>
	private int _ItemCount;
	
	/// <summary>
	/// 선물 수량에 대한 Getter
	/// </summary>
	public int ItemCount
	{
		get { return _ItemCount; }
		set { _ItemCount = value; }
	}
	
	/// <summary>
	/// 스크롤을 위한 드래그 카메라 Getter
	/// </summary>
	public MyNGUIDragCamera UIDragCamera { get { return _uiDragCamera; } }
	
	/// <summary>
	/// 보내는 인물 식별자 Getter
	/// </summary>
	public string ProviderUid { get { return iProviderUid; } }
	
	private string iReciveName;
	private string iProviderUid;
	
	private string _FaceURL;
	private string _PopUpGiftString;
	
	public void Init(GameObject _messageTarget, MailUnitInfo info, int rank)
	{
		MessageTarget = _messageTarget;
		
		_FaceURL = info.SenderImgUrl;
		_PopUpGiftString = Localization.Localize("5907");
			
		_nameLabel.text = info.SenderNick;
		
		// ReqDate must hold at least 8 characters, with year digits at 2 to 3, month at 4 to 5 and
		// day at 6 to 7, or Substring throws.
		string year = info.ReqDate.Substring(2, 2);
		string month = info.ReqDate.Substring(4, 2);
		string day = info.ReqDate.Substring(6, 2);
		_dateTimeLabel.text = string.Format("{0}/{1}/{2}", month, day, year);
		
		// Every gift is set to one energy here, whatever the mail holds.
		ItemType = 1;
		ItemCount = 1;
		
		iReciveName = info.SenderNick;
		iProviderUid = info.SenderWid.ToString();
		Sequence = info.Sequence;
	}
	
	void OnBtnAcceptGift()
	{
		MessageTarget.SendMessage("OnBtnStartProgress", this);	
		MyApplication.Instance.SendDMOgameAction(
			"all",
			"GUI_Tap_Mailbox_Accept_Case",
			string.Empty,
			string.Empty);


        MyApplication.Instance.UserInfoManager.GetFriendsGift(
            Sequence,
            new DefaultDelegate(this.GetMailBoxSuccess),
            new DefaultFailedDelegate(this.GetMailBoxFailed));
	}
	
	void GetMailBoxSuccess()
	{
		MessageTarget.SendMessage("OnBtnEndProgress", this);		
		
		Popup_OK_param param = new Popup_OK_param();
		param._contents = _PopUpGiftString;
		param.Value1_del = null;
		param.UpdateTransform_param = 0;
		
		PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
		PopupManager.Instance.Add(info);
		PopupManager.Instance.ShowPopupNext();
		
		// The popup credits the gift and removes this row before the local gift count is lowered.
		DelectGiftCell();
		
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		int giftCount = userInfo.GiftCount;
		// The badge count is lowered locally by one without waiting for a server count, so it can
		// go below zero.
		userInfo.GiftCount = giftCount - 1;//임의로 빼줬다. 동기화는 결과에 따라서 처리되는게 필요하지만..
		
		MyUICommon.Instance.SetGiftCountBadge();
		
		MyUICommon.Instance.SetStatusBarShieldPoint();
	}

	void DelectGiftCell()
	{
		MessageTarget.SendMessage("DeleteMyGiftCell", this);
	}
	
	void GetMailBoxFailed()
	{
		MessageTarget.SendMessage("OnBtnEndProgress", this);
		Debug.Log("Failed");
	}

	public void DestroyOnUint()
	{
		GameObject.Destroy(gameObject);
	}
}
