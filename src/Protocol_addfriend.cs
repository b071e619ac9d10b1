/*
 * Sends the wid and the friend value as "wid" and "fwid". On reply, it stores the server's
 * ErrorCode and calls the delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_addfriend : AProtocol 
{
	int m_iWid;
	string m_strFWid;
	
	/// <summary>
	/// Remains -1 if no reply was parsed or if the "ErrorCode" lookup threw.
	/// </summary>
	int m_iErrorCode = -1;
	
	public int ErrorCode
	{
		get { return m_iErrorCode; }
	}

	public Protocol_addfriend(int iWid, string strFWid, DelegateProtocol onReceiveDelegate,NetworkManager _networkManager) : base(ProtocolType.addfriend, _networkManager.GetProtocolURL(ProtocolType.addfriend), onReceiveDelegate)
	{
		m_iWid = iWid;
		m_strFWid = strFWid;
	}
	
	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("wid", m_iWid);
		data.Add("fwid", m_strFWid);
	}

	protected override void ParseData(Dictionary<string, object> data)
	{
		m_iErrorCode = System.Convert.ToInt32(data["ErrorCode"]);
		
		_onReceiveDelegate( this );
	}
}
