/*
 * Gift row for another user, with a wish button that is either usable or blocked by a per-second
 * countdown. Confirming the wish popup calls SetGiftWish. On success the countdown is set to
 * 86400, the row sends OnBtnSendWish with itself to MessageTarget, and an OK popup is shown. A
 * failure is only logged.
 */
using UnityEngine;
using System.Collections;

public class PopUp_GiftUnitFriend : PopUp_GiftUnit 
{
	[SerializeField] private UISprite _buttonGiveSprite;
	[SerializeField] private UISprite _stateGiveSprite;
	[SerializeField] private UISprite _buttonWishSprite;
	[SerializeField] private UISprite _stateWishSprite;
	[SerializeField] private Collider _buttonGiveCollider;
	[SerializeField] private Collider _buttonWishCollider;
	[SerializeField] private Color _enabledColor;
	[SerializeField] private Color _disabledColor;

    private int iReciveNextRequestGift; //다음요청가능시간
    private string iReciveName; //RankingUnitInfo.NickName
    private int iReciveWid; //선물받을 유저의 waidID

	public int ReciveNextRequestGift // 다음요청가능시간
	{
		get { return iReciveNextRequestGift; }
		set { iReciveNextRequestGift = value; }
	}
	
	
	private State _state;
	
	
	private enum State	// ui상태
	{
		send,
		sent,
		block,
	}
		
	private bool _GiftTimer = true;

	private void Awake()
	{
	}
	
	private void Start()
	{
	}
	
	public override void SetSendRequestGift( int _NextRequestGift, string _name, int _Wid )
	{
		ReciveNextRequestGift = _NextRequestGift;
		this.iReciveName = _name;
		this.iReciveWid = _Wid;
		// Zero means a wish can be sent now. Any other value blocks the button and counts down
		// from that value.
		if(ReciveNextRequestGift == 0)
		{
			SetStateWish();
		}
		else
		{
			SetStateWishBlock();
		}
	}
	
	public void SetStateWish()
	{
		StopCoroutineGiftTimer();
		// Re-arms the loop flag that GiftTimer cleared, so a later block can count down again.
		_GiftTimer = true;
		_buttonWishCollider.enabled = true;
		_buttonWishSprite.color = _enabledColor;
		_stateWishSprite.enabled = false;
	}
	
	public void SetStateWishBlock()
	{
		Debug.Log("StartCoroutineGiftTimer");
		StartCoroutineGiftTimer();
	    // Disabling the collider stops clicks. The tint and the state sprite only show the state.
	    _buttonWishCollider.enabled = false;
		_buttonWishSprite.color = _disabledColor;
		_stateWishSprite.enabled = true;
	}
	
	private void OnBtnSendGift()
	{
		PopUpMessageSendCashGift();
	}
	
	private void OnBtnSendWish()
	{
		PopUpMessageSendWish();
	}
	
	private void PopUpMessageSendCashGift()
	{
	}
	
	
	private void PopUpMessageSendWish()
	{
		Popup_OK_Cancel_param param = new Popup_OK_Cancel_param();
		
		StringMapData sdata = DataManager.GetStringMapData(5914);
		param._contents = string.Format(sdata.Data.Replace("\\n", "\n"), iReciveName);
		
		param.Value1_del 				= SendWish;
		param.UpdateTransform_param		= 0;
		
		PopupInfo popUpInfo = new PopupInfo(POPUPTYPE.OK_CANCEL, param);
		PopupManager.Instance.Add(popUpInfo);
		PopupManager.Instance.ShowPopupNext();
	}
	
	private void SendWish()
	{
		MyApplication.Instance.UserInfoManager.SetGiftWish( this.iReciveWid, PopUpMessageSendWishSuccess, PopUpMessageSendWishFailed);
	}
	
	private void PopUpMessageSendWishFailed()
	{
		Debug.Log("Wish Failed!! ");
	}
	
	private void PopUpMessageSendWishSuccess()
	{
		// With GiftTimer's one-second ticks, this blocks the next wish for 86400 seconds, which is
		// 24 hours.
		ReciveNextRequestGift = 86400;
		MessageTarget.SendMessage( "OnBtnSendWish", this );
		Popup_OK_param param = new Popup_OK_param();
		StringMapData sdata = DataManager.GetStringMapData(5915);
		param._contents = string.Format(sdata.Data.Replace("\\n", "\n"), iReciveName);
		param.Value1_del = null;  // 이벤트 주지 않음
		param.UpdateTransform_param = 0;
		
		PopupInfo popUpInfo = new PopupInfo(POPUPTYPE.OK, param);
		PopupManager.Instance.Add(popUpInfo);
		PopupManager.Instance.ShowPopupNext();

	}
	
	private void StartCoroutineGiftTimer()
	{
		// Started by name so that StopCoroutine("GiftTimer") can stop it, since the string
		// overload only stops coroutines started by name.
		StartCoroutine("GiftTimer");
	}
	
	private IEnumerator GiftTimer()
	{
		while(_GiftTimer)
		{
			// The value drops before the first wait, so a start value of 3 reaches 0 after two
			// seconds and a value of 1 unblocks at once. Reaching 0 calls SetStateWish, which
			// stops this coroutine.
			ReciveNextRequestGift--;
			if(ReciveNextRequestGift <= 0)
			{
				ReciveNextRequestGift = 0;
				_GiftTimer = false;
				SetStateWish();
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	public override void StopCoroutineGiftTimer()
	{
		StopCoroutine("GiftTimer");
	}
}
