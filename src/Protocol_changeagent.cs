/*
 * Sends the wid and a new hid value. On reply, it stores ErrorCode and, on success, the hid the
 * server returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_changeagent : AProtocol 
{
	int m_iWid;
	int m_iHid_in;
	int m_iHid_out;
	
	/// <summary>
	/// Remains -1 until ParseData reads the reply.
	/// </summary>
	int m_iErrorCode = -1;

	public int ErrorCode
	{
		get { return m_iErrorCode; }
	}
	
	public int Hid
	{
		get { return m_iHid_out; }
	}

	public Protocol_changeagent(int iWid, int iHid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager) : base(
		ProtocolType.changeagent, _networkManager.GetProtocolURL(ProtocolType.changeagent), onReceiveDelegate)
	{
		m_iWid = iWid; 
		m_iHid_in = iHid;
	}
	
	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("wid", m_iWid);
		data.Add("hid", m_iHid_in);
	}

	protected override void ParseData(Dictionary<string, object> data)
	{
		m_iErrorCode = System.Convert.ToInt32(data["ErrorCode"]);
		if(m_iErrorCode == 0)
		{
			// The reply key is spelled "HId". On a nonzero ErrorCode, Hid stays 0.
			m_iHid_out = System.Convert.ToInt32(data["HId"]);
		}
		
		_onReceiveDelegate( this );
	}

}
