/*
 * Sends wid, kid and the agent id as "hid", along with a fixed "pf" value. On reply, it stores
 * ErrorCode and notifies the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_addgameuser : AProtocol 
{
	int _in_wid;
    string _in_kid;
	
	string _RecommendVer;
	string _CorecionVer;
	
	int _wid;
	int _CurrentAgent;
	
	/// <summary>
	/// Keeps -1 until ParseData reads "ErrorCode". A missing key throws, the base class logs it,
	/// and the delegate is not called.
	/// </summary>
	int _ErrorCode = -1;
	public int ErrorCode
	{
		get { return _ErrorCode; }
	}

	public Protocol_addgameuser(int wid , string kid, string nickName, int agentId, string imgUrl, DelegateProtocol onReceiveDelegate ,NetworkManager _networkManager) : base(ProtocolType.addgameuser, _networkManager.GetProtocolURL(ProtocolType.addgameuser), onReceiveDelegate)
	{
		_in_wid = wid;
		_in_kid = kid;
		_CurrentAgent = agentId;
	}
	
	protected override void BuildData (Dictionary <string , object > data , ref string addParam)
	{
		data.Add("wid",  _in_wid);
        data.Add("kid",  _in_kid);
		// The agent id passed to the constructor goes out under the key "hid".
		data.Add("hid", _CurrentAgent);
		data.Add("pf", "dv");
	}

	protected override void ParseData (Dictionary <string , object > data)
	{
		_ErrorCode = System.Convert.ToInt32(data["ErrorCode"]);
		
		_onReceiveDelegate( this );
	}
}
