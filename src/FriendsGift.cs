/*
 * Fills the gift popup with rows from the user's ranking list and handles the messages those rows
 * send back, each with the sending row as argument. Start builds the rows once. UpdateRankingInfo
 * can rebuild them, and it clears the old rows first.
 */
using UnityEngine;
using System.Collections;

public class FriendsGift : MyUIRoot
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null outside that span.
	/// </summary>
	private static FriendsGift _instance;
	public static FriendsGift Instance { get { return _instance; }	}
	[SerializeField] private PopUp_Gift _Gift;

	private void Awake()
	{
		_instance = this;
	}
	
	private void Start()
	{
		GiftInfoDataInit();
	}
	
	private void OnDestroy()
	{
		_instance = null;
	}
	#region -- const/property
	#endregion
	
	#region -- filed
	#endregion
	
	#region -- public
	#region -- banner UI
	
	public void GiftInfoDataInit()
	{
		UpdateRankingInfo();
	}
	
	public void ShowGift()
	{
		_Gift.Show();
	}
	#endregion
	#endregion
	
	#region -- private
	#endregion
	
	#region -- callback
	private void OnBtnDisablePopUp(GameObject btnObj)
	{
		LogManager.Log(LogLevel.temp, "OnBtnStartGame");
	}
	
	//선물 수신 승인 //온
	private void OnBtnTurnOnGiftReceiveState(PopUp_GiftUnitMe uiUnit)
	{
		uiUnit.TurnOnState();
		Debug.Log(1);
	}
	//선물 수신 거부 //오프
	private void OnBtnTurnOffGiftReceiveState(PopUp_GiftUnitMe uiUnit)
	{
		uiUnit.TurnOffState();
		Debug.Log(2);
	}
	
	//에너지 선물 보내기
	private void OnBtnSendGift(PopUp_GiftUnitFriend uiUnit)
	{ 
	}
	
	// 려죠 요청
	private void OnBtnSendWish(PopUp_GiftUnitFriend uiUnit)
	{
		uiUnit.SetStateWishBlock();
		Debug.Log(4);
	}
	#endregion
	
	public void UpdateRankingInfo()
	{
		RankingInfo rankingInfo = MyApplication.Instance.UserInfoManager.GetRankingInfo();
		_Gift.ClearGiftUnits();
		// AddRankingUnit skips the entry that carries the user's own Wid, so only other users get
		// rows.
		System.Collections.IEnumerator enumerator = rankingInfo.GetUnitInfosEnumerator();
		while(enumerator.MoveNext())
		{
			RankingUnitInfo info = (RankingUnitInfo)enumerator.Current;
			
			_Gift.AddRankingUnit(info);
		}
	}
}
