/*
 * Shows a lobby ranking row: rank as text or cup, name, score and profile picture, plus two
 * buttons that change the user's own gift-deny setting. A button press logs an analytics action
 * and opens an OK/Cancel popup. Its OK callback stores the new value through UserInfoManager and,
 * on success, sends the matching message with this row to MessageTarget.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyUIMainLobbyRankingUnitMe : MyUIMainLobbyRankingUnit
{
	public const int NICKNAME_WIDTH = 15;
	
	[SerializeField] private UILabel _nameLabel;
	[SerializeField] private UILabel _scoreLabel;
	[SerializeField] private UILabel _rankLabel;
	[SerializeField] private string _rankTextFormat;
	[SerializeField] private string _scoreTextFormat;
	[SerializeField] private MyUIMainLobbyRankingUnitCupRank _cupRank;
	
	
	[SerializeField] private UITexture _profileTexture;
	[SerializeField] private UISprite _BG;
	private string myFaceURL;
	
	
	[SerializeField] private GameObject _turnOnButtonObject;
	[SerializeField] private GameObject _turnOffButtonObject;
	
	private void Awake()
	{
	}
	
	public override void SetAccept( int _giftDeny )
	{
		
		// Both gift buttons are hidden unless DisplaySendenery is exactly 1. When it is 1, a value
		// of 0 shows the "on" state and 1 shows the "off" state. Any other value leaves the
		// buttons as they were.
		bool isSendAble = MyApplication.Instance.UserInfoManager.GetUserInfo().DisplaySendenery == 1;
		if(!isSendAble)
		{
			Debug.Log("SetAccept -> DisplaySendenery is " + 
				MyApplication.Instance.UserInfoManager.GetUserInfo().DisplaySendenery);
			SetStateHide();
			return;
		}
		
		switch(_giftDeny)
		{
		case 0:
			TurnOnState();
			break;
		case 1:
			TurnOffState();
			break;
		}
	}	
	
	public override void SetRank(int rank)
	{
		// Ranks above 3 go through _rankTextFormat. Ranks of 3 or less, including zero or
		// negative, use the cup display.
		if(3<rank)
		{
			_rankLabel.text = string.Format(_rankTextFormat,rank);
			_cupRank.Disable();
			_rankLabel.enabled = true;
		}
		else
		{
			_cupRank.SetRank(rank);
			_cupRank.Enable();
			_rankLabel.enabled = false;
		}
	
		
		// Odd ranks show the background and even ranks hide it, which gives alternating rows.
		if( rank % 2 == 0 )
		{
			_BG.enabled = false;
		}
		else
		{
			_BG.enabled = true;
		}
	}
	
	public override void SetName(string name)
	{
		// Only the text before the first space is kept. A first word of up to 15 characters is
		// shown whole. A 20-character word becomes its first 12 characters plus "...", 15 in all.
		// The result is shown in upper case.
		string[] splitNames = name.Split(' ');
		string firstName = splitNames[0];
		string resultName;
		if(firstName.Length>NICKNAME_WIDTH)
		{
			resultName = firstName.Substring(0, 12) + "...";
		}
		else
		{
			resultName = firstName;
		}
		
		_nameLabel.text = resultName.ToUpper();
	}
	
	public override void SetImgUrl(string _ImgUrl)
	{
		myFaceURL = _ImgUrl;
		// A null or empty URL leaves the current texture unchanged.
		if(myFaceURL != string.Empty && myFaceURL != null)
		{
			StartCoroutine( SetProfileTexture() );
		}
	}
	
	public override void SetScore(int score)
	{
		_scoreLabel.text = string.Format(_scoreTextFormat,score);
	}
	
	private void SetStateHide()
	{
		_turnOnButtonObject.SetActive(false);
		_turnOffButtonObject.SetActive(false);
	}
	
	public override void SetSendEnergyGift(RankingUnit info)
	{
	}
	
	IEnumerator SetProfileTexture()
	{
		WWW www = new WWW(myFaceURL);
		yield return www;
        	// On error nothing changes. On success the texture is shown and _FaceBase, when
        	// assigned, is hidden.
        	if(www.error == null)
		{
			_profileTexture.mainTexture = www.texture;
			if( null != _FaceBase ) 
			{ 
				_FaceBase.SetActive(false); 
			}
        	}
	}
	
	public void TurnOnState()
	{
		// The "on" state shows only the turn-off button, and the "off" state only the turn-on
		// button.
		_turnOnButtonObject.SetActive(false);
		_turnOffButtonObject.SetActive(true);
	}
	
	public void TurnOffState()
	{
		_turnOnButtonObject.SetActive(true);
		_turnOffButtonObject.SetActive(false);
	}
		
	private void OnBtnTurnOnGiftReceiveState()
	{
		MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_GiftOnOff", string.Empty, string.Empty);
		PopUpMessageDenyON();
	}
	
	private void OnBtnTurnOffGiftReceiveState()
	{
		MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_GiftOnOff", string.Empty, string.Empty);
		PopUpMessageDenyOFF();
	}
	

	
	private void PopUpMessageDenyON()
	{
		Popup_OK_Cancel_param param = new Popup_OK_Cancel_param();
		
		StringMapData sdata = DataManager.GetStringMapData(5907);
		// The stored text holds a literal backslash-n, which is turned into a real line break
		// here.
		param._contents = sdata.Data.Replace("\\n", "\n");
		
		param.Value1_del 				= SetDiftDenyOn;
		param.UpdateTransform_param		= 0;
		
		PopupInfo popUpInfo = new PopupInfo(POPUPTYPE.OK_CANCEL, param);
		PopupManager.Instance.Add(popUpInfo);
		PopupManager.Instance.ShowPopupNext();
	}
	
	private void PopUpMessageDenyOFF()
	{
		Popup_OK_Cancel_param param = new Popup_OK_Cancel_param();
		
		StringMapData sdata = DataManager.GetStringMapData(5906);
		param._contents = sdata.Data.Replace("\\n", "\n");
		
		param.Value1_del 				= SetDiftDenyOFF;
		param.UpdateTransform_param		= 0;
		
		PopupInfo popUpInfo = new PopupInfo(POPUPTYPE.OK_CANCEL, param);
		PopupManager.Instance.Add(popUpInfo);
		PopupManager.Instance.ShowPopupNext();
	}
	
	private void SetDiftDenyOn()
	{
		
		
		MyApplication.Instance.UserInfoManager.SetGiftDeny( 0, SetDiftDenyOnSuccess, null );
	}	
	
	private void SetDiftDenyOFF()
	{
		
		
		MyApplication.Instance.UserInfoManager.SetGiftDeny( 1, SetDiftDenyOFFSuccess, null );
	}
	
	private void SetDiftDenyOnSuccess()
	{
		
		MessageTarget.SendMessage("OnBtnTurnOnGiftReceiveState", this);
	}
	
	private void SetDiftDenyOFFSuccess()
	{
		
		MessageTarget.SendMessage("OnBtnTurnOffGiftReceiveState", this);
	}
}
