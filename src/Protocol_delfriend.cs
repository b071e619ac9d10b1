/*
 * Asks the server to remove friends for a wid, sending the fwid string exactly as the caller
 * passed it, and reports only the returned ErrorCode through the receive delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_delfriend : AProtocol
{
	private int m_iWid = 0;
	private string m_strFWids;

	private int m_iErrorCode = -1;

	public Protocol_delfriend( int iWid, string strFWids, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.delfriend, _networkManager.GetProtocolURL( ProtocolType.delfriend ), onReceiveDelegate )
	{
		m_iWid = iWid;
		m_strFWids = strFWids;
	}

	public int ErrorCode
	{
		get
		{
			return m_iErrorCode;
		}
	}

	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
		data.Add( "fwid", m_strFWids );

        // Both request values are written to the Unity log each time the request is built.
        Debug.Log( "delFriend BuildData : wid " + m_iWid );
        Debug.Log( "delFriend BuildData : fwidid " + m_strFWids );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
		m_iErrorCode = System.Convert.ToInt32( data["ErrorCode"] );

		_onReceiveDelegate( this );
	}
}
