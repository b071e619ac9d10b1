/*
 * Displays one friend in the ranking list and handles sending them an energy gift. SetRank styles
 * ranks 1 to 3 with colours and a cup, and shifts the labels for lower ranks. SetSendEnergyGift
 * picks a button state, and the sent state runs GiftTimer, a countdown of ReciveNextSendEnergy
 * once per second that switches back to send at zero. A tap opens a popup chosen by state.
 * Confirming a send calls SendEnergyGiftToFriend, whose callbacks show popups or notify
 * MessageTarget.
 */
using System;
using System.Collections;
using UnityEngine;

public class MyUIMainLobbyRankingUnitFriend : MyUIMainLobbyRankingUnit
{
	/// <summary>
	/// send allows a gift, sent waits on the countdown, and block refuses; the hidden button also
	/// records block.
	/// </summary>
	public enum State
	{
		send,
		sent,
		block
	}

	public const int NICKNAME_WIDTH = 15;

	[SerializeField]
	private UILabel _nameLabel;

	[SerializeField]
	private UILabel _scoreLabel;

	[SerializeField]
	private UILabel _rankLabel;

	[SerializeField]
	private string _rankTextFormat;

	[SerializeField]
	private string _scoreTextFormat;

	[SerializeField]
	private MyUIMainLobbyRankingUnitCupRank _cupRank;

	[SerializeField]
	private UITexture _profileTexture;

	[SerializeField]
	private UISprite _BG;

	private string myFaceURL;

	[SerializeField]
	private Color _enabledColor;

	[SerializeField]
	private Color _disabledColor;

	[SerializeField]
	private string _sendStateSpriteName;

	[SerializeField]
	private string _sentStateSpriteName;

	[SerializeField]
	private string _blockStateSpriteName;

	[SerializeField]
	private UISprite _buttonSprite;

	[SerializeField]
	private UISprite _stateSprite;

	[SerializeField]
	private Collider _buttonCollider;

	[SerializeField]
	private string _rankingRemainTimeTextFormatHour;

	[SerializeField]
	private string _rankingRemainTimeTextFormatMinute;

	[SerializeField]
	private string _rankingRemainTimeTextFormatSecond;

	private int iReciveNextSendEnergy;

	private int iReciveGiftDeny;

	private string iReciveName;

	private int iReciveWid;

	private string strProviderUid;

	private State _state;

	/// <summary>
	/// Keeps the GiftTimer loop running; the loop clears it at zero and SetSendEnergyGift sets it
	/// again.
	/// </summary>
	private bool _GiftTimer = true;

	/// <summary>
	/// Seconds until another gift may be sent; 0 means sending is allowed now.
	/// </summary>
	public int ReciveNextSendEnergy
	{
		get
		{
			return iReciveNextSendEnergy;
		}
		set
		{
			iReciveNextSendEnergy = value;
		}
	}

	public State SendEnergyState
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
		}
	}

	private void Awake()
	{
	}

	public override void SetAccept(int _giftDeny)
	{
	}

	public override void SetRank(int rank)
	{
		if (3 < rank)
		{
			if (_rankLabel != null)
			{
				_rankLabel.text = string.Format(_rankTextFormat, rank);
				_rankLabel.enabled = true;
				// The move is relative, so each call with a rank above 3 moves the rank and name
				// labels another 30 units left.
				_rankLabel.transform.position += new Vector3(-30f, 0f, 0f);
				_rankLabel.transform.localScale = new Vector3(32f, 32f, 32f);
			}
			if (_nameLabel != null)
			{
				_nameLabel.transform.position += new Vector3(-30f, 0f, 0f);
			}
			if (_cupRank != null)
			{
				_cupRank.Disable();
			}
		}
		else
		{
			switch (rank)
			{
			case 1:
			{
				// Ranks 1 to 3 tint the rank, name and score labels with colours given as 0 to 255
				// channel values, so all three labels must be assigned for these ranks.
				Color color3 = new Color(197f / 255f, 156f / 255f, 64f / 255f);
				_rankLabel.color = color3;
				_nameLabel.color = color3;
				_scoreLabel.color = color3;
				break;
			}
			case 2:
			{
				Color color2 = new Color(192f / 255f, 187f / 255f, 175f / 255f);
				_rankLabel.color = color2;
				_nameLabel.color = color2;
				_scoreLabel.color = color2;
				break;
			}
			case 3:
			{
				Color color = new Color(187f / 255f, 121f / 255f, 68f / 255f);
				_rankLabel.color = color;
				_nameLabel.color = color;
				_scoreLabel.color = color;
				break;
			}
			default:
				break;
			}
			if (_cupRank != null)
			{
				_cupRank.SetRank(rank);
				_cupRank.Enable();
			}
			if (_rankLabel != null)
			{
				_rankLabel.text = string.Format(_rankTextFormat, rank);
				_rankLabel.enabled = true;
			}
		}
		if (_BG != null)
		{
			// Odd ranks show the background and even ranks hide it, giving alternating rows: rank
			// 1 shown, rank 2 hidden.
			if (rank % 2 == 0)
			{
				_BG.enabled = false;
			}
			else
			{
				_BG.enabled = true;
			}
		}
	}

	public override void SetName(string name)
	{
		// Only the text before the first space is kept; a 17-character first word such as
		// "abcdefghijklmnopq" is cut to "ABCDEFGHIJKL..." after upper-casing.
		string[] array = name.Split(' ');
		string text = array[0];
		string text2;
		if (text.Length > NICKNAME_WIDTH)
		{
			text2 = text.Substring(0, 12) + "...";
		}
		else
		{
			text2 = text;
		}
		_nameLabel.text = text2.ToUpper();
	}

	public override void SetImgUrl(string _ImgUrl)
	{
		myFaceURL = _ImgUrl;
		if (myFaceURL != string.Empty && myFaceURL != null)
		{
			StartCoroutine(SetProfileTexture());
		}
	}

	public override void SetScore(int score)
	{
		_scoreLabel.text = string.Format(_scoreTextFormat, score);
	}

	private IEnumerator SetProfileTexture()
	{
		WWW www = new WWW(myFaceURL);
		yield return www;
		// On a download error the texture and _FaceBase stay as they were; on success _FaceBase is
		// hidden.
		if (www.error == null)
		{
			_profileTexture.mainTexture = www.texture;
			if (null != _FaceBase)
			{
				_FaceBase.SetActive(false);
			}
		}
	}

	private void Update()
	{
	}

	public override void SetSendEnergyGift(RankingUnit info)
	{
		// Re-arms the countdown loop before a state is chosen, since a finished countdown left it
		// false.
		_GiftTimer = true;
		ReciveNextSendEnergy = info.NextSendEnergy;
		iReciveGiftDeny = info.GiftDeny;
		iReciveName = info.NickName;
		iReciveWid = info.Wid;
		strProviderUid = info.ProviderUid;
		// Order of checks: the button is hidden unless DisplaySendenery is 1; otherwise a nonzero
		// GiftDeny blocks, a zero wait allows sending, and any other wait shows sent with a
		// countdown.
		bool flag = MyApplication.Instance.UserInfoManager.GetUserInfo().DisplaySendenery == 1;
			if (!flag)
			{
			Debug.Log("SetSendEnergyGift -> DisplaySendenery is " + MyApplication.Instance.UserInfoManager.GetUserInfo().DisplaySendenery);
			SetStateHide();
		}
		else if (info.GiftDeny != 0)
		{
			SetStateBlock();
			SendEnergyState = State.block;
		}
		else if (info.NextSendEnergy == 0)
		{
			SetStateSend();
		}
		else
		{
			SetStateSent();
		}
	}

	private void SetStateSend()
	{
		_GiftTimer = true;
		// Stops a countdown that may still be running, so it cannot tick after sending is allowed
		// again.
		StopCoroutineGiftTimer();
		SendEnergyState = State.send;
		_buttonCollider.enabled = true;
		_buttonSprite.color = _enabledColor;
		_stateSprite.spriteName = _sendStateSpriteName;
	}

	public void SetStateSent()
	{
		SendEnergyState = State.sent;
		Debug.Log("SetStateSent : StartCoroutineGiftTimer");
		StartCoroutineGiftTimer();
		// The collider stays enabled in the sent and block states, so a tap still opens that
		// state's popup.
		_buttonCollider.enabled = true;
		_buttonSprite.color = _disabledColor;
		_stateSprite.spriteName = _sentStateSpriteName;
	}

	public void SetStateBlock()
	{
		SendEnergyState = State.block;
		_buttonCollider.enabled = true;
		_buttonSprite.color = _disabledColor;
		_stateSprite.spriteName = _blockStateSpriteName;
	}

	private void SetStateHide()
	{
		SendEnergyState = State.block;
		// Unlike block, the hidden state turns off the collider and hides both sprites, so taps do
		// nothing.
		_buttonCollider.enabled = false;
		_buttonSprite.gameObject.SetActive(false);
		_stateSprite.gameObject.SetActive(false);
	}

	private void OnBtnSendGift()
	{
		MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_GiveEnergy", string.Empty, string.Empty);
		Debug.Log(SendEnergyState);
		switch (SendEnergyState)
		{
		case State.send:
			PopUpMessageSend();
			break;
		case State.sent:
			PopUpMessageSent();
			break;
		case State.block:
			PopUpMessageBlock();
			break;
		}
	}

	private void SendShieldPoint()
	{
		MyApplication.Instance.UserInfoManager.SendEnergyGiftToFriend(iReciveWid, PopUpMessageSendSuccess, PopUpMessageSendFailed);
	}

	private void PopUpMessageSend()
	{
		Debug.Log("PopUpMessageSend");
		int num = 0;
		num = 5901;
		Popup_OK_Cancel_param popup_OK_Cancel_param = new Popup_OK_Cancel_param();
		StringMapData stringMapData = DataManager.GetStringMapData(num);
		// The stored text holds literal backslash-n pairs, which are turned into line breaks here;
		// the friend's name is the format argument.
		popup_OK_Cancel_param._contents = string.Format(stringMapData.Data.Replace("\\n", "\n"), iReciveName);
		// Confirming the popup calls SendShieldPoint, which sends the gift to iReciveWid.
		popup_OK_Cancel_param.Value1_del = SendShieldPoint;
		popup_OK_Cancel_param.UpdateTransform_param = 0;
		PopupInfo item = new PopupInfo(POPUPTYPE.OK_CANCEL, popup_OK_Cancel_param);
		PopupManager.Instance.Add(item);
		PopupManager.Instance.ShowPopupNext();
	}

	private void PopUpMessageSendSuccess()
	{
		StringMapData stringMapData = DataManager.GetStringMapData(5932);
		// If this string is missing, the method returns before changing state or notifying
		// MessageTarget.
		if (stringMapData == null)
		{
			return;
		}
		// Sets the state and a full 86400-second wait, but leaves the button visuals and countdown
		// unchanged; MessageTarget receives this row through OnBtnSendGift.
		SendEnergyState = State.sent;
		ReciveNextSendEnergy = 86400;
		MessageTarget.SendMessage("OnBtnSendGift", this);
	}

	private void PopUpMessageSendFailed()
	{
		// Error code 5104 gets its own popup with the friend's name; any other code goes to the
		// network manager's error popup.
		if (MyApplication.Instance.NetworkManager.ErrorCode == 5104)
		{
			Popup_OK_param popup_OK_param = new Popup_OK_param();
			StringMapData stringMapData = DataManager.GetStringMapData(5904);
			popup_OK_param._contents = string.Format(stringMapData.Data.Replace("\\n", "\n"), iReciveName);
			popup_OK_param.Value1_del = null;
			popup_OK_param.UpdateTransform_param = 0;
			PopupInfo item = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
			PopupManager.Instance.Add(item);
			PopupManager.Instance.ShowPopupNext();
		}
		else
		{
			MyApplication.Instance.NetworkManager.PopupError(MyApplication.Instance.NetworkManager.ErrorCode);
		}
	}

	private void PopUpMessageSent()
	{
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(5902);
		// The remaining wait, formatted by SetRankingRemainTime, is placed before the popup text.
		popup_OK_param._contents = string.Format(SetRankingRemainTime(ReciveNextSendEnergy) + stringMapData.Data.Replace("\\n", "\n"));
		popup_OK_param.Value1_del = null;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo item = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(item);
		PopupManager.Instance.ShowPopupNext();
	}

	private void PopUpMessageBlock()
	{
		Debug.Log("PopUpMessageBlock");
		int num = 5904;
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(num);
		popup_OK_param._contents = stringMapData.Data.Replace("\\n", "\n");
		popup_OK_param.Value1_del = null;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo item = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(item);
		PopupManager.Instance.ShowPopupNext();
	}

	private string SetRankingRemainTime(int sec)
	{
		string result = null;
		// Example: 3725 passes 1, 2, 5 to the hour format; 125 passes 2, 5 to the minute format;
		// 45 goes to the seconds format.
		if (3600 <= sec)
		{
			int num = sec / 3600;
			int num2 = sec % 3600 / 60;
			int num3 = sec % 60;
			Debug.Log(sec % 60);
			result = string.Format(_rankingRemainTimeTextFormatHour, num, num2, num3);
		}
		else if (60 <= sec)
		{
			int num4 = sec / 60;
			int num5 = sec % 60;
			result = string.Format(_rankingRemainTimeTextFormatMinute, num4, num5);
		}
		else
		{
			result = string.Format(_rankingRemainTimeTextFormatSecond, sec);
		}
		return result;
	}

	private void StartCoroutineGiftTimer()
	{
		// Started by name, so StopCoroutineGiftTimer can stop it with StopCoroutine(string), which
		// only stops coroutines started by name.
		StartCoroutine("GiftTimer");
	}

	private IEnumerator GiftTimer()
	{
		while (_GiftTimer)
		{
			// The first decrement happens before any wait: starting from 3, the counter reads 2 at
			// once, 1 a second later and 0 a second after that, when the row switches to send.
			ReciveNextSendEnergy--;
			if (ReciveNextSendEnergy <= 0)
			{
				SetStateSend();
				_state = State.send;
				ReciveNextSendEnergy = 0;
				_GiftTimer = false;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public override void StopCoroutineGiftTimer()
	{
		StopCoroutine("GiftTimer");
	}
}
