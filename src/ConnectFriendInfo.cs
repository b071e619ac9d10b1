/*
 * Runs a chain of network calls that syncs the player's friends: invite list, friend list, member
 * lookup by the social friends' identifiers, adding the returned members by Wid, a second
 * friend-list fetch and a deletion pass. Each step's success callback starts the next one. A
 * failure at the invite step still continues, while a later failure calls the stored fail
 * delegate, with ConnectType naming the step that failed and ErrorCode usually copied from the
 * network manager. On success, IsComplete is set and the complete delegate is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ConnectFriendInfo {
	
	/// <summary>
	/// Set as each step runs, so after a failure it names the step that failed.
	/// </summary>
	public enum E_ConnectType
	{
		None,
		E_AddFriend,
		E_FriendList,
		E_GetFriendsMember,
		E_DeleteFriend,
	}
	
	public E_ConnectType ConnectType { get; private set; }	
	public int ErrorCode { get; private set; }
	
	/// <summary>
	/// Stored by Net_Start and called at the end of the chain; both stay null when the social-login
	/// shortcut is taken.
	/// </summary>
	private DelDataReceiveComplete delComplete;
	private DelDataReceiveFail delFail;
	
	/// <summary>
	/// Set only in the final deletion callback.
	/// </summary>
	private bool complete = false;
	public bool IsComplete {
		get {
			return complete;
		}
	}

	public void Net_Start(DelDataReceiveComplete succeed, DelDataReceiveFail fail)
	{
		//ソーシャルプラットフォーム受信への認証なしで終了
		//友達を復元しないと友達動作は不可能します
		if(!AndroidMng.Instance().SocialLoginComplete){
			UnityEngine.Debug.Log ("Skipping ConnectFriendInfo startup due to lack of social login.");
			succeed();
			return;
		}
		
		UnityEngine.Debug.Log("ConnectFriendInfo : Net_Start ");
		delComplete = succeed;
		delFail = fail;
		
		//ソーシャルフレンズがお祝いの対象だと、まずInviteを済ませる
		//(この通信を入れないと、フレンドリストに入っているシリアル番号宛てにメッセージが送れないのです）
		MyApplication.Instance.NetworkManager.Net_InviteList(new DelDataReceiveComplete(this.RecvInviteListComplete),new DelDataReceiveFail(this.RecvInviteListFail));

	}
	/// <summary>
	/// Success and failure of the invite list both go on to the friend list, so this step never
	/// stops the chain.
	/// </summary>
	void RecvInviteListComplete(){
		UnityEngine.Debug.Log("ConnectFriendInfo : RecvInviteListComplete ");
		this.RetrieveFriendList();
	}
	void RecvInviteListFail(){
		UnityEngine.Debug.Log("ConnectFriendInfo : RecvInviteListFail ");
		this.RetrieveFriendList();
	}
	//フレンドリスト取得には2つのモードがあります
	private void RetrieveFriendList(){
		//現在はこちらのモードを使用しています
		if(MyApplication.Instance.NetworkManager.Friendlistprotocol==0){
			MyApplication.Instance.NetworkManager.Net_FriendList(new DelDataReceiveComplete(ReceiveStartComplete), new DelDataReceiveFail(ReceiveStartFail));
		}else{
			NetworkMain.Instance().SendProcGetFriendList(new DelDataReceiveComplete(ReceiveStartComplete), new DelDataReceiveFail(ReceiveStartFail));
		}
	}
	
	//DeviceUID(AndroidDeviceId)を問わない友達リストを取得する
	void ReceiveStartComplete() {
		UnityEngine.Debug.Log("ConnectFriendInfo.ReceiveStartComplete");
	
		ConnectType = E_ConnectType.E_FriendList;
		
		//allInviteSessionと同じ面倒くさい事が行われています
		//FriendInfoの方ではWidを使って友達を判定していますが
		//NetworkManager.Net_GetFriendsMember()はシリアルIDとソーシャルIDから友達を検索しています。
		List<SocialFriend> socialFriends = MyApplication.Instance.UserInfoManager.GetSocialFriends();
		FriendInfo friendInfo = MyApplication.Instance.UserInfoManager.GetFriendInfo();
		
		// Collects each social friend's SocialIdentifier; if there are none, the member lookup is
		// skipped and the next step runs directly.
		List<string> friendIds = new List<string>();
		foreach(SocialFriend friend in socialFriends){
			//SocialIdentifierにAndroidDeviceIdが入っている
			friendIds.Add(friend.SocialIdentifier);
		}
		if(friendIds.Count > 0) {
			MyApplication.Instance.NetworkManager.Net_GetFriendsMember(friendIds, new DelDataReceiveComplete(ReceiveGetFriendsMemberCompleteFunc), new DelDataReceiveFail(ReceiveGetFriendsMemberFailFunc));
		}
		else {
			ReceiveGetFriendsMemberCompleteFunc();
		}
	}
	
	void ReceiveStartFail() {
		UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveStartFail ");
		
		ConnectType = E_ConnectType.E_FriendList;
		ErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		if(null != delFail) {
			delFail();
		}
	}
	
	//友達情報を取得していく
	void ReceiveGetFriendsMemberCompleteFunc()
	{
		// Exceptions here are logged and swallowed, so neither delegate is called and the chain
		// stops.
		try {
			UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveGetFriendsMemberCompleteFunc ");
			ConnectType = E_ConnectType.E_GetFriendsMember;
			
			FriendsMemberInfo friendsMemberInfo = MyApplication.Instance.UserInfoManager.GetFriendsMemberInfo();
			List<string> listWid = new List<string>();
			// Builds the Wid list from the members returned by the lookup; an empty list skips
			// Net_AddFriend.
			IEnumerator enumerator = friendsMemberInfo.GetFriendsMemberEnumerator();
			while (enumerator.MoveNext()) {
				FriendsMemberUnitInfo unitInfo = (FriendsMemberUnitInfo)enumerator.Current;
				listWid.Add(unitInfo.Wid.ToString());
			}
			
			UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveGetFriendsMemberCompleteFunc : listWid Size : " + listWid.Count.ToString());
			
			if(listWid.Count != 0) {
				MyApplication.Instance.NetworkManager.Net_AddFriend(listWid, new DelDataReceiveComplete(ReceiveCompleteAddFriend), new DelDataReceiveFail(ReceiveFailAddFriend));
			}
			else {
				ReceiveCompleteAddFriend();
			}
		}
		catch(Exception e) {
			UnityEngine.Debug.Log(string.Format("Problem in ReceiveGetFriendsMemberCompleteFunc: {0}", e));
		}
	}
	
	void ReceiveGetFriendsMemberFailFunc()
	{
		UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveGetFriendsMemberFailFunc ");
		
		ConnectType = E_ConnectType.E_GetFriendsMember;
		ErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		if(null != delFail) {
			delFail();
		}
	}
	
	//情報はDBの友達情報に転送されます
	void ReceiveCompleteAddFriend() {
		UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveCompleteAddFriend ");
		
		ConnectType = E_ConnectType.E_AddFriend;
		
		//フレンドリストをもう一度要求
		if(MyApplication.Instance.NetworkManager.Friendlistprotocol == 0){
			MyApplication.Instance.NetworkManager.Net_FriendList(new DelDataReceiveComplete(ReceiveFriendListComplete), new DelDataReceiveFail(ReceiveFriendListFail));
		}else{
			NetworkMain.Instance().SendProcGetFriendList(new DelDataReceiveComplete(ReceiveFriendListComplete), new DelDataReceiveFail(ReceiveFriendListFail));
		}

	}
	
	void ReceiveFailAddFriend() {
		UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveFailAddFriend ");
		
		ConnectType = E_ConnectType.E_AddFriend;
		ErrorCode = MyApplication.Instance.NetworkManager.ErrorCode;
		if(null != delFail) {
			delFail();
		}
	}
	
	
	
	
	//フレンドリストからフレンド削除
	void ReceiveFriendListComplete()
	{
		UnityEngine.Debug.Log("ConnectFriendInfo : ReceiveFriendListComplete ");
		
		ConnectType = E_ConnectType.E_FriendList;
		
		// Success is reported only from this callback, after the deletion pass finishes whichever
		// way it ends.
		DeleteFriendInfo(
			delegate {
				complete = true;
				ConnectType = E_ConnectType.E_DeleteFriend;
				
				UnityEngine.Debug.Log("ConnectFriendInfo : Complete ");
				if(null != delComplete) {
					delComplete();
				}
			}
			);
	}
	
	void ReceiveFriendListFail()
	{
		ConnectType = E_ConnectType.E_FriendList;
		
		if(null != delFail) {
			delFail();
		}
	}
	
	void DeleteFriendInfo(Action onComplete) {
		UnityEngine.Debug.Log("ConnectFriendInfo : DeleteFriendInfo ");
		
		// When listSerialId is empty, onComplete runs at once and no request is sent.
		List<string> listSerialId = new List<string>();
		FriendInfo friendInfo = MyApplication.Instance.UserInfoManager.GetFriendInfo();
		IEnumerator enumerator = friendInfo.GetUnitInfosEnumerator();
		while(enumerator.MoveNext()) {
			FriendUnitInfo unitInfo = (FriendUnitInfo)enumerator.Current;
			if(unitInfo.Wid == MyApplication.Instance.UserInfoManager.GetUserInfo().Wid) {
				continue;
			}
		}
		if(listSerialId.Count == 0) {
			onComplete();
			return;
		}
		
		//今までそこにいた人のデータ削除
		UnityEngine.Debug.Log("DeleteFriendInfo : Net_DelFriend()");
		// Both success and failure of the delete request call onComplete, so a failed deletion
		// still finishes the chain as a success.
		MyApplication.Instance.NetworkManager.Net_DelFriend(
			listSerialId,
			new DelDataReceiveComplete(delegate { UnityEngine.Debug.Log("DeleteFriendInfo : Net_DelFriend : Complete"); onComplete(); }),
			new DelDataReceiveFail(delegate { UnityEngine.Debug.Log("DeleteFriendInfo : Net_DelFriend : Failed"); onComplete(); })
		);
	}
}
