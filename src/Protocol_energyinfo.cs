/*
 * Fetches the energy state for a wid and stores the reply's AddEnergy, HasEnergy, MaxEnergy,
 * NextEnergy and GiftCount, exposed through read-only properties once the receive delegate fires.
 * No ErrorCode is read, so all five keys must be present in each reply or parsing throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_energyinfo : AProtocol
{
	private int m_iWid = 0;
	private int m_iAddEnergy = 0;
	private int m_iHasEnergy = 0;
	private int m_iMaxEnergy = 0;
	private int m_iNextEnergy = 0;

	private int m_iGiftCount = 0;

	public Protocol_energyinfo( int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.energyinfo, _networkManager.GetProtocolURL( ProtocolType.energyinfo ), onReceiveDelegate )
	{
		m_iWid = iWid;
	}

	/// <summary>
	/// Returns the wid given to the constructor; the reply never overwrites it.
	/// </summary>
	public int Wid
	{
		get
		{
			return m_iWid;
		}
	}

	public int AddEnergy
	{
		get
		{
			return m_iAddEnergy;
		}
	}

	public int HasEnergy
	{
		get
		{
			return m_iHasEnergy;
		}
	}
	
	public int MaxEnergy
	{
		get
		{
			return m_iMaxEnergy;
		}
	}
	
	public int NextEnergy
	{
		get
		{
			return m_iNextEnergy;
		}
	}

	public int GiftCount
	{
		get
		{
			return m_iGiftCount;
		}
	}

	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
		// These values keep their 0 defaults until this runs, and a key holding null converts to 0
		// through Convert.ToInt32.
		m_iAddEnergy = System.Convert.ToInt32( data["AddEnergy"] );
		m_iHasEnergy = System.Convert.ToInt32( data["HasEnergy"] );
		m_iMaxEnergy = System.Convert.ToInt32( data["MaxEnergy"] );
		m_iNextEnergy = System.Convert.ToInt32( data["NextEnergy"] );
		m_iGiftCount = System.Convert.ToInt32( data["GiftCount"] );

		_onReceiveDelegate( this );
	}
}
