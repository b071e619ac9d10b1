/*
 * Gift row for the user. SetAccept maps 0 to the "on" state and 1 to the "off" state, and other
 * values change nothing. The two button handlers forward the press, with this row, to
 * MessageTarget.
 */
using UnityEngine;

public class PopUp_GiftUnitMe : PopUp_GiftUnit 
{	
	[SerializeField] private GameObject _turnOnButtonObject;
	[SerializeField] private GameObject _turnOffButtonObject;
	
	void Awake()
	{
	}
	
	
	public override void SetAccept( int _giftDeny )
	{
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
	
	public void TurnOnState()
	{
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
		MessageTarget.SendMessage("OnBtnTurnOnGiftReceiveState", this);
	}
	
	private void OnBtnTurnOffGiftReceiveState()
	{
		MessageTarget.SendMessage("OnBtnTurnOffGiftReceiveState", this);
	}
}
