/*
 * Runs a login sequence of server requests through MyApplication.Instance.NetworkManager. Each
 * Net_ entry point stores the caller's completion and failure delegates and sends the first
 * request. Each receive callback then records its stage in m_eConnetType and either starts the
 * next request or ends the chain. Every entry path leads to game user login, then notices, the
 * server list and RecvThorEventComplete, which may add weekly reward, game user info and item
 * count requests before setting complete and calling delComplete. Most failure callbacks copy
 * NetworkManager.ErrorCode and call delFail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class ConnectServer
{
	/// <summary>
	/// None is 30, so the following members run from 31 to 44, and E_EventThor is fixed at 50.
	/// </summary>
	public enum E_ConnectType
	{
		None = 30,
		E_AddMember,
		E_GetMember,
		E_UpdateMember,
		E_AddGameUser,
		E_GetGameUser,
		E_GameUserLogin,
		E_GameUserInfo,
		E_LeaveCancel,
		E_RewardWeekly,
		E_ServerList,
		E_EventList,
		E_ItemCount,
		E_Notice,
		E_MigrateMember,

		E_EventThor = 50,
	}

	/// <summary>
	/// Stage of the most recent callback. Code that handles delFail can read it through ConnectType
	/// to learn which request ended the chain.
	/// </summary>
	private E_ConnectType m_eConnetType = E_ConnectType.None;

	/// <summary>
	/// Set from NetworkManager.ErrorCode by most failure callbacks; the add game user, leave cancel
	/// and update member failures leave the previous value in place.
	/// </summary>
	private int m_iErrorCode;
	/// <summary>
	/// Multi-line summary of the user's Wid, ProviderUid, NickName and UserImgUrl, built by
	/// Net_AddGameUser before its request is sent.
	/// </summary>
	public string m_strAddGameUser;
	/// <summary>
	/// Becomes true only when the chain finishes in RecvThorEventComplete or
	/// ReceiveCompleteItemCount. Every entry point except Net_LeaveCancel resets it.
	/// </summary>
	private bool complete = false;
	public bool IsComplete	{ get { return complete; }	}
	public E_ConnectType ConnectType {get {return m_eConnetType;}	}	
	public int ErrorCode { get { return m_iErrorCode; }	}
	/// <summary>
	/// One pair of delegates serves the whole chain. A new Net_ call overwrites them, so an earlier
	/// chain still running would report to the latest caller.
	/// </summary>
	private DelDataReceiveComplete delComplete;
	private DelDataReceiveFail delFail;

	/// <summary>
	/// Begins with the member lookup. On success the chain continues into game user login rather
	/// than returning to the caller.
	/// </summary>
	public void Net_Start( DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc )
	{
		m_eConnetType = E_ConnectType.None;
		complete	=	false;
		delComplete = CompleteFunc;
		delFail = FailFunc;
		MyApplication.Instance.NetworkManager.Net_GetMember( ReceiveCompleteGetMember, ReceiveFailGetMember );
	}
	/// <summary>
	/// Same reset as Net_Start, but the first request is a member migration.
	/// </summary>
	public void Net_MigrateMember( DelDataReceiveComplete completion, DelDataReceiveFail failure )
	{
		m_eConnetType = E_ConnectType.None;
		complete = false;
		delComplete = completion;
		delFail = failure;
		MyApplication.Instance.NetworkManager.Net_MigrateMember( ReceiveCompleteMigrateMember, ReceiveFailMigrateMember );
	}
	public void Net_AddMember( DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc )
	{
		m_eConnetType = E_ConnectType.None;
		complete = false;
		delComplete = CompleteFunc;
		delFail = FailFunc;
		MyApplication.Instance.NetworkManager.Net_AddMember( ReceiveCompleteAddMeber, ReceiveFailAddMember);
		
	}

	public void Net_AddGameUser( DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc )
	{
		m_eConnetType = E_ConnectType.None;
		complete = false;
		delComplete = CompleteFunc;
		delFail = FailFunc;
		UserInfo UserInfoTemp = MyApplication.Instance.UserInfoManager.GetUserInfo();
		// Built from the user record as it stands when the request is made.
		m_strAddGameUser =string.Format(
				" Wid : {0}\n" +
			    " ProviderUid : {1}\n" +
			    " NickName : {2}\n" +
			    " UserImgUrl : {3}",
				UserInfoTemp.Wid,UserInfoTemp.ProviderUid,
				UserInfoTemp.NickName, UserInfoTemp.UserImgUrl); 
		MyApplication.Instance.NetworkManager.Net_AddGameUser( ReceiveCompleteAddGameUser, ReceiveFailAddGameUser );
		
	}

	public void Net_GetGameUser( DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc )
	{
		m_eConnetType = E_ConnectType.None;
		complete = false;
		delComplete = CompleteFunc;
		delFail = FailFunc;
		// Skips the member step and goes straight to game user login.
		MyApplication.Instance.NetworkManager.Net_GameUserLogin( ReceiveCompleteGameUserLogin, ReceiveFailGameUserLogin );
		
	}

	/// <summary>
	/// After login, notices are always requested. Both outcomes lead to the server list, but a
	/// successful fetch first checks for under-construction notices, which can stop the chain.
	/// </summary>
	public void ReceiveCompleteGameUserLogin()
	{
		Debug.Log("ReceiveCompleteGameUserLogin");
		m_eConnetType = E_ConnectType.E_GameUserLogin;
		MyApplication.Instance.NetworkManager.Net_Notice( 
		                                                 //success
		                                                 ()=>{
			//PopUp_UnderConstruction notice check
			Debug.Log(string.Format("Net_Notice Success"));
			m_eConnetType = E_ConnectType.E_Notice;
			ReceiveCompleteNotice_Check_UnderConstruction(
				//Completion
				()=>{
				MyApplication.Instance.NetworkManager.Net_ServerList( RecvServerListComplete, RecvServerListFail ); 
			});
			
			},
		                                                 //Failure
			()=>{
			Debug.Log(string.Format("Net_Notice failed"));
			// A notice failure does not end the chain; it moves on to the server list.
			m_eConnetType = E_ConnectType.E_Notice;
			MyApplication.Instance.NetworkManager.Net_ServerList( RecvServerListComplete, RecvServerListFail );
			});
	}
	
	/// <summary>
	/// Calls _onComplete only when there is no under-construction notice. Otherwise it shows a
	/// popup whose button quits the application, and _onComplete is never called, so the chain
	/// stops here.
	/// </summary>
	public void ReceiveCompleteNotice_Check_UnderConstruction(System.Action _onComplete)
	{
		Debug.Log(string.Format("ReceiveCompleteNotice"));
		
		NoticeInfo noticeInfo = MyApplication.Instance.UserInfoManager.GetNoticeInfo();
		int list_count = noticeInfo.GetNoticeEnumeratorCount(NoticeType.Underconstruction);
		if(list_count <= 0)
		{
			Debug.Log("Notice type : underconstructio is empty");
			_onComplete();
			return;
		}
		// The loop returns after the first notice, so at most one popup is shown even when several
		// exist.
		System.Collections.IEnumerator iterator = noticeInfo.GetNoticeEnumeratorList(NoticeType.Underconstruction);
		while(iterator.MoveNext())
		{
			NoticeUnitInfo notice = (NoticeUnitInfo) iterator.Current;
			
			Popup_OK_param param = new Popup_OK_param();
			param._contents = notice.Content;
			param._title = string.Empty;
			param._ButtonLabelText = DataManager.GetStringMapData(5105).Data;
			{
				param.Value1_del = ()=>{
					Debug.Log("Applicatio Quit By Server Underconstruction");
					Application.Quit();
				};
			}
			
			NetworkPopupInfo popupInfo = new NetworkPopupInfo( NETWORKPOPUPTYPE.OK, param );
			
			NetworkPopUpManager.Instance.ShowPopup(popupInfo);
			
			return;
		}
	
	}

	public void ReceiveFailGameUserLogin()
	{

		m_eConnetType = E_ConnectType.E_GameUserLogin;
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;

		if( delFail != null )
			delFail();
	}
	
	/// <summary>
	/// Unlike the other entry points, it resets neither m_eConnetType nor complete.
	/// </summary>
	public void Net_LeaveCancel( DelDataReceiveComplete CompleteFunc, DelDataReceiveFail FailFunc )
	{

		delComplete = CompleteFunc;
		delFail = FailFunc;
		MyApplication.Instance.NetworkManager.Net_LeaveCancel( ReceiveCompleteLeaveCancel, ReceiveFailLeaveCancel );
		
	}

	private void ReceiveCompleteGetMember()
	{
		m_eConnetType	=	E_ConnectType.E_GetMember;

		if( MyApplication.Instance.NetworkManager.NetInOutData.GetMember().Update == 1 )
		{
		}

		// GameUser 로그인
		MyApplication.Instance.NetworkManager.Net_GameUserLogin( ReceiveCompleteGameUserLogin, ReceiveFailGameUserLogin );
	

	}
	
	private void ReceiveFailGetMember()
	{
		m_eConnetType	=	E_ConnectType.E_GetMember;
		
		m_iErrorCode	=	MyApplication.Instance.NetworkManager.ErrorCode;

		// 프로모션 코드에 대한 에러 케이스
		if(MyApplication.Instance.NetworkManager.NetInOutData.GetMember().ErrorCode == -14)
		{
			Popup_OK_param okParam = new Popup_OK_param();
			okParam._contents = DataManager.GetStringMapData(9056).Data;
			okParam._title	 = string.Empty;
			okParam.Value1_del = ()=>{
				Debug.Log("Applicatio Quit By Cheat User");
				Application.Quit();
			};
			NetworkPopupInfo popupInfo = new NetworkPopupInfo( NETWORKPOPUPTYPE.OK, okParam );
			NetworkPopUpManager.Instance.ShowPopup(popupInfo);
			return;
		}

		if( delFail != null )
			delFail();
	}

	/// <summary>
	/// Success continues to game user login; the caller hears nothing until the chain ends.
	/// </summary>
	public void ReceiveCompleteAddMeber()
	{
		m_eConnetType = E_ConnectType.E_AddMember;

		// GameUser 로그인
		MyApplication.Instance.NetworkManager.Net_GameUserLogin( ReceiveCompleteGameUserLogin, ReceiveFailGameUserLogin );
	}
	
	private void ReceiveFailAddMember()
	{
		m_eConnetType = E_ConnectType.E_AddMember;
		
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		if( delFail != null )
			delFail();
	}
	public void ReceiveCompleteMigrateMember()
	{
		m_eConnetType = E_ConnectType.E_MigrateMember;
		
		// GameUser 로그인 
		MyApplication.Instance.NetworkManager.Net_GameUserLogin( ReceiveCompleteGameUserLogin, ReceiveFailGameUserLogin );
	}
	public void ReceiveFailMigrateMember()
	{
		m_eConnetType = E_ConnectType.E_MigrateMember;
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		
		if(delFail != null)
		{
			delFail();
		}
	}
	/// <summary>
	/// Only logs. It starts no further request and calls neither delegate.
	/// </summary>
	private void ReceiveCompleteUpdateMember()
	{
		m_eConnetType = E_ConnectType.E_UpdateMember;
		Debug.Log( "UpdateMember Complete" );
	}
	
	private void ReceiveFailUpdateMember()
	{
		m_eConnetType = E_ConnectType.E_UpdateMember;
		
		int iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		if( delFail != null )
			delFail();
		
	}

	/// <summary>
	/// Goes straight to the server list and skips the notice step that ReceiveCompleteGameUserLogin
	/// takes.
	/// </summary>
	private void ReceiveCompleteGetGameUser()
	{
		Debug.Log( "GameUserLogin Complete !! " );
		m_eConnetType = E_ConnectType.E_GetGameUser;

		MyApplication.Instance.NetworkManager.Net_ServerList( RecvServerListComplete, RecvServerListFail );
	}

	/// <summary>
	/// Moves directly on to RecvThorEventComplete; the event list step is not on this path.
	/// </summary>
	public void RecvServerListComplete()
	{
		Debug.Log( "RecvServerListComplete" );
		m_eConnetType = E_ConnectType.E_ServerList;
		RecvThorEventComplete();
	}
	
	public void RecvServerListFail()
	{		
		m_eConnetType = E_ConnectType.E_ServerList;
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		
		if( delFail != null )
			delFail();
	}

	/// <summary>
	/// Requests the event recharge only when it is not yet marked as shown locally and the date
	/// check passes. Success and failure both continue to RecvThorEventComplete.
	/// </summary>
	public void RecvEventListComplete()
	{
		m_eConnetType = E_ConnectType.E_EventList;

		if( !MyApplication.Instance.UserInfoManager.GetGameEventInfo().Is_Show_EventRecharge_From_LocalData()  && 
		    MyApplication.Instance.UserInfoManager.GetGameEventInfo().CheckDate_eventrecharge())
		{
			MyApplication.Instance.NetworkManager.Net_EventRecharge(
				()=>
				{
					RecvThorEventComplete();
				},
				()=>
				{
					int iResult = MyApplication.Instance.NetworkManager.ErrorCode;
					// On -302 the recharge is saved as shown, and on -303 showing it is disabled.
					// Any other error is ignored, and the chain goes on.
					if(iResult == -302)
					{
						MyApplication.Instance.UserInfoManager.GetGameEventInfo().Save_EventRechargeShow();
					}
					else if(iResult == -303)
					{
						MyApplication.Instance.UserInfoManager.GetGameEventInfo().Set_CanShowEventRechargeShow(false);
					}
					RecvThorEventComplete();
				});
		}
		else
		{
			RecvThorEventComplete();
		}
	}

	/// <summary>
	/// Last branch of the chain. A WeeklyRankCheck of 1 adds the reward, game user info and item
	/// count requests before completion; any other value, such as 0, completes at once.
	/// </summary>
	public void RecvThorEventComplete()
	{
		m_eConnetType = E_ConnectType.E_EventThor;

		UserInfo UserInfoTemp = MyApplication.Instance.UserInfoManager.GetUserInfo();
		if (UserInfoTemp.WeeklyRankCheck == 1)
		{
			MyApplication.Instance.NetworkManager.Net_RewarkWeekly(ReceiveCompleteRewardWeekly, ReceiveFailRewardWeekly);
		}
		else
		{
			// complete is set before delComplete is called, so the callback already sees
			// IsComplete as true.
			complete = true;
			if (delComplete != null)
				delComplete();
		}
	}

	private void ReceiveCompleteRewardWeekly()
	{
		m_eConnetType = E_ConnectType.E_RewardWeekly;
		
		// A reward success still needs game user info and then the item count before the chain is
		// complete.
		MyApplication.Instance.NetworkManager.Net_GameUserInfo(ReceiveCompleteGameUserInfo,ReceiveFailedGameUserInfo);
	}
	
	private void ReceiveCompleteGameUserInfo()
	{
		m_eConnetType = E_ConnectType.E_GameUserInfo;

		MyApplication.Instance.NetworkManager.Net_ItemCount(ReceiveCompleteItemCount,ReceiveFailedItemCount);
	}

	private void ReceiveFailedGameUserInfo()
	{
		m_eConnetType = E_ConnectType.E_GameUserInfo;
		
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		
		if( delFail != null )
			delFail();
	}

	private void ReceiveCompleteItemCount()
	{
		// End of the weekly reward path, set before notifying for the same reason as in
		// RecvThorEventComplete.
		complete = true;
		m_eConnetType = E_ConnectType.E_ItemCount;

		if(delComplete != null)
		{
			delComplete();
		}
	}
	
	private void ReceiveFailedItemCount()
	{
		m_eConnetType = E_ConnectType.E_ItemCount;
		
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		
		if( delFail != null )
			delFail();
	}
	
	private void ReceiveFailRewardWeekly()
	{
		m_eConnetType = E_ConnectType.E_RewardWeekly;
		
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		
		if( delFail != null )
			delFail();
	}
	
	private void ReceiveFailGetGameUser()
	{
		m_eConnetType = E_ConnectType.E_GetGameUser;
		
		m_iErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		
		if( delFail != null )
			delFail();
	}
	
	private void ReceiveCompleteAddGameUser()
	{
		m_eConnetType = E_ConnectType.E_AddGameUser;
		
		// GameUser 로그인
		MyApplication.Instance.NetworkManager.Net_GameUserLogin( ReceiveCompleteGameUserLogin, ReceiveFailGameUserLogin );
	}
	
	/// <summary>
	/// ErrorCode is not updated here, so the caller sees the value left by an earlier call.
	/// </summary>
	private void ReceiveFailAddGameUser()
	{
		m_eConnetType = E_ConnectType.E_AddGameUser;
		
		Debug.Log( "AddGameUser Fail" );
		if( delFail != null ) delFail();
	}

	private void ReceiveCompleteLeaveCancel()
	{

		m_eConnetType = E_ConnectType.E_LeaveCancel;
		// GameUser 로그인
		MyApplication.Instance.NetworkManager.Net_GameUserLogin( ReceiveCompleteGameUserLogin, ReceiveFailGameUserLogin );
	}
	
	/// <summary>
	/// Like ReceiveFailAddGameUser, it calls delFail without refreshing ErrorCode.
	/// </summary>
	private void ReceiveFailLeaveCancel()
	{
		m_eConnetType = E_ConnectType.E_LeaveCancel;
		if( delFail != null ) delFail();
	}
}
