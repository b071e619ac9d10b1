/*
 * Sends the wid and sequence values as "wid" and "s". On reply, it stores the server's ErrorCode
 * and notifies the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_acceptgift : AProtocol
{
	int m_iWid;
	int m_iSequence;

	/// <summary>
	/// Stays -1 until a reply is parsed. If the reply has no "ErrorCode", the lookup throws, the
	/// base class logs it, and no notification follows.
	/// </summary>
	int m_iErrorCode = -1;

	public int ErrorCode
	{
		get { return m_iErrorCode;}
		set { m_iErrorCode = value;}
	}

	public Protocol_acceptgift(int iWid, int iSequence, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager) : base(ProtocolType.acceptgift, _networkManager.GetProtocolURL(ProtocolType.acceptgift), onReceiveDelegate)
	{
		m_iWid           = iWid;
		m_iSequence      = iSequence;
	
	}

	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("wid", m_iWid);
		data.Add("s", m_iSequence);
	}

	protected override void ParseData(Dictionary<string, object> data)
	{
		m_iErrorCode = System.Convert.ToInt32(data["ErrorCode"]);
		
		_onReceiveDelegate( this );
	}
	

}
