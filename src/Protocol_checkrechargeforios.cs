/*
 * Sends wid, product id, the caller's key and a fixed pf value to the iOS recharge-check URL. It
 * then stores ErrorCode, ErrorMsg and Sid from the reply and passes itself to the receive
 * delegate. Unlike Protocol_checkrecharge, it decodes no GoogleKey and sends no l field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_checkrechargeforios: AProtocol
{
	private int m_iWid = 0;
	private int m_iProductId = 0;
	private string m_strEncryptKey;
	private string m_strErrorMsg;
	private int m_iSid = 0;
	
	private int m_iErrorCode = -1;
	
	public Protocol_checkrechargeforios( int iWid, int iProduckId, string strKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.checkrechargeforios, _networkManager.GetProtocolURL( ProtocolType.checkrechargeforios ), onReceiveDelegate )
	{
		m_iWid = iWid;
		m_iProductId = iProduckId;
		m_strEncryptKey = strKey;
	}

	public int ErrorCode
	{
		get
		{
			return m_iErrorCode;
		}
	}

	public string ErrorMsg
	{
		get
		{
			return m_strErrorMsg;
		}
	}

	public int Sid
	{
		get
		{
			return m_iSid;
		}
	}

	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
		data.Add( "pid", m_iProductId );
		data.Add( "k", m_strEncryptKey );
		data.Add( "pf", "dv" );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
		// Each of the three keys is read unconditionally, so a reply missing any of them throws
		// before the delegate runs.
		m_iErrorCode = System.Convert.ToInt32( data["ErrorCode"] );
		m_strErrorMsg = data["ErrorMsg"].ToString();
		m_iSid = System.Convert.ToInt32( data["Sid"] );
		
		_onReceiveDelegate( this );
	}
}
