/*
 * Builds a recharge check request from a wid, a product id and a caller-supplied key. On reply it
 * exposes the error code, message, Sid and a decoded GoogleKey, then invokes the receive delegate.
 * The GoogleKey arrives URL-escaped and encrypted, so ParseData removes the escaping first and
 * then decrypts with the CipherSystem this instance creates in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Protocol_checkrecharge : AProtocol
{
	private int m_iWid = 0;
	private int m_iProductId = 0;
	private string m_strEncryptKey;
	private string m_strErrorMsg;
	private int m_iSid = 0;
    private string m_strGoogleKey;

    private AbstractCipher _encryption;
	private int m_iErrorCode = -1;

    public Protocol_checkrecharge( int iWid, int iProduckId, string strKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.checkrecharge, _networkManager.GetProtocolURL( ProtocolType.checkrecharge ), onReceiveDelegate )
	{
		m_iWid = iWid;
		m_iProductId = iProduckId;
		m_strEncryptKey = strKey;
        _encryption = new CipherSystem();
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

	public string GoogleKey
	{
        get{    return m_strGoogleKey;  }
	}

	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
		data.Add( "pid", m_iProductId );
		data.Add( "k", m_strEncryptKey );
		data.Add( "pf", "dv" );
		data.Add( "l", "a" );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
		m_iErrorCode = System.Convert.ToInt32( data["ErrorCode"] );
		m_strErrorMsg = data["ErrorMsg"].ToString();
		m_iSid = System.Convert.ToInt32( data["Sid"] );

        string ConvertEscapeInternetStringToText = data["GoogleKey"].ToString();

        // Unescaping must come before Decrypt, because the reply carries the cipher text in
        // escaped form and Decrypt needs the unescaped string.
        string unescapeEnc = WWW.UnEscapeURL( ConvertEscapeInternetStringToText, Encoding.UTF8 );

        // The decryption key comes from the global MyApplication network manager, not from the
        // NetworkManager passed to the constructor.
        m_strGoogleKey = _encryption.Decrypt( unescapeEnc, MyApplication.Instance.NetworkManager.EncryptKey );
        
		_onReceiveDelegate( this );
	}
}
