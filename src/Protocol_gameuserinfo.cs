/*
 * Fetches a player's profile for a wid passed as a string, and on reply stores the server's own
 * integer Wid plus money, cash, agent, level, registration date, gift and trial fields.
 * RecommendVer, CorecionVer, ErrorCode and Wid are read on every reply, while the profile fields
 * are read only when ErrorCode is 0. A failed reply therefore leaves the profile properties at 0
 * or null, but Wid still comes from the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_gameuserinfo : AProtocol
{
	/// <summary>
	/// The request value is kept as a string and is separate from m_iWid_Out, the integer the reply
	/// returns and the Wid property exposes.
	/// </summary>
	private string m_iWid_In;

	private int m_iLoginState = 0;

	private int m_iWid_Out = 0;
	private string m_strProviderUid;
	private int m_iGameMoney = 0;
	private int m_iCash = 0;
	private int m_iCurrentAgent = 0;
	private int m_iPlayTimeLevel = 0;
	private int m_iItemTimeLevel = 0;
	private int m_iOreRateLevel = 0;
	private string m_strRegDate;
	private int m_iGiftCount = 0;
	private string m_strTrialCount;

	/// <summary>
	/// Filled on each reply but exposed by no property of this class.
	/// </summary>
	private string _RecommendVer;
	private string _CorecionVer;
	private int _ErrorCode = -1;

	public Protocol_gameuserinfo( string wid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.gameuserinfo, _networkManager.GetProtocolURL( ProtocolType.gameuserinfo ), onReceiveDelegate )
	{
        m_iWid_In = wid;
	}

	public int Wid { 	get { return m_iWid_Out;	} }

	public string ProviderUid
	{
		get
		{
			return m_strProviderUid;
		}
	}

	public int GameMoney
	{
		get
		{
			return m_iGameMoney;
		}
	}
	
	public int Cash
	{
		get
		{
			return m_iCash;
		}
	}
	
	public int CurrentAgent
	{
		get
		{
			return m_iCurrentAgent;
		}
	}
	
	public int PlayTimeLevel
	{
		get
		{
			return m_iPlayTimeLevel;
		}
	}
	
	public int ItemTimeLevel
	{
		get
		{
			return m_iItemTimeLevel;
		}
	}
	
	public int OreRateLevel
	{
		get
		{
			return m_iOreRateLevel;
		}
	}
	
	public string RegDate
	{
		get
		{
			return m_strRegDate;
		}
	}

	public int GiftCount
	{
		get
		{
			return m_iGiftCount;
		}
	}

	public string TrialCount
	{
		get
		{
			return m_strTrialCount;
		}
	}

	public int ErrorCode
	{
		get
		{
			return _ErrorCode;
		}
	}

	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
        // The wid is written to the Unity log every time the request is built.
        Debug.Log( m_iWid_In );
		data.Add( "wid", m_iWid_In );
	}
	
	protected override void ParseData( Dictionary<string, object> data )
	{
		_RecommendVer = data["RecommendVer"].ToString();
		_CorecionVer = data["CorecionVer"].ToString();

		_ErrorCode = System.Convert.ToInt32( data["ErrorCode"] );
		// Read before the ErrorCode check, so even an error reply must include Wid.
		m_iWid_Out = System.Convert.ToInt32( data["Wid"] );

		if( _ErrorCode == 0 )
		{
			m_strProviderUid = data["ProviderUid"].ToString();
			m_iGameMoney = System.Convert.ToInt32( data["GameMoney"] );
			m_iCash = System.Convert.ToInt32( data["Cash"] );
			m_iCurrentAgent = System.Convert.ToInt32( data["CurrentAgent"] );
			m_iPlayTimeLevel = System.Convert.ToInt32( data["PlayTimeLevel"] );
			m_iItemTimeLevel = System.Convert.ToInt32( data["ItemTimeLevel"] );
			m_iOreRateLevel = System.Convert.ToInt32( data["OreRateLevel"] );
			m_strRegDate = data["RegDate"].ToString();
			m_iGiftCount = System.Convert.ToInt32( data["GiftCount"] );
			m_strTrialCount = data["TrialCount"].ToString();
		}
		
		_onReceiveDelegate( this );
	}
}
