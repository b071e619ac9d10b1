/*
 * Sends a single wid value to the connectivity-check URL taken from the network manager; when the
 * server replies, it records the ErrorCode and hands the protocol object back through the receive
 * delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_checkinternetping : AProtocol
{
	private int m_iWid = 0;
	/// <summary>
	/// Stays -1 until a reply is parsed, so a caller reading ErrorCode before the delegate fires
	/// sees -1 rather than a server value.
	/// </summary>
	private int m_iErrorCode = -1;

    //==========================================================================================
    // INITIALIZE
    //==========================================================================================
    public Protocol_checkinternetping( int _iWid,  DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base ( ProtocolType.checkmyinternet, _networkManager.GetCheckMyinternetUrl, onReceiveDelegate )
    {
        m_iWid = _iWid;
    }

	public int ErrorCode { 	get {return m_iErrorCode; 	} 	}

	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
		m_iErrorCode = System.Convert.ToInt32( data["ErrorCode"] );
		_onReceiveDelegate( this );
	}
}
