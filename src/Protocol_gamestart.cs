/*
 * Starts a run for a wid with a power-kit list string and, from the reply, keeps the ErrorCode, an
 * integer OTP and a TrialToken for the receive delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_gamestart : AProtocol
{
	private int m_iWid = 0;
	private string m_strPowerKitList;
    private int m_OTP = 0;

    public Protocol_gamestart( int iWid, string strPowerKitList, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.gamestart, _networkManager.GetProtocolURL( ProtocolType.gamestart ), onReceiveDelegate )
	{
		m_iWid = iWid;
		m_strPowerKitList = strPowerKitList;

	}

    /// <summary>
    /// Declared after the constructor, but its -1 initializer still runs before the constructor
    /// body.
    /// </summary>
    private int m_iErrorCode = -1;
    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    public int OTP { get { return m_OTP; } }
    public string TrialToken { get; private set; }

    protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
		data.Add( "i", m_strPowerKitList );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
        m_iErrorCode = System.Convert.ToInt32(data["ErrorCode"]);
        // OTP and TrialToken are read whatever ErrorCode holds, so even an error reply must carry
        // both keys or parsing throws.
        m_OTP = System.Convert.ToInt32( data[ "OTP" ] );
        TrialToken = data[ "TrialToken" ].ToString();

		_onReceiveDelegate( this );
	}
}
