/*
 * Requests the list of event recharge items for a p value and a kid, and turns each entry of the
 * reply's itemlist into an EventRechargeItemInfo. ParseData clears the stored list first and fills
 * it only when ErrorCode is 0, so a failed reply reaches the receive delegate with an empty list.
 * The RecahrgeInfoData property hands out the stored list itself, so a caller holding it sees its
 * entries replaced by the next parse on the same instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item row from the reply; each field is copied from the matching itemlist key, with numbers
/// passed through Convert.ToInt32.
/// </summary>
public class EventRechargeItemInfo
{
	public int ProductId = 0;
    public string PGProductCode;
	public string Name;
	public int RechargeAmount = 0;
	public int GameBalance = 0;
	public int PayGameBalance = 0;
	public int FreeGameBalance = 0;
	public int GameMoneyBalance = 0;
    public int GoodsIndex;
}

public class Protocol_eventrecharge : AProtocol
{
	private int m_iPG = 0;
    private string m_KID;
	private int m_iErrorCode = -1;
	private List<EventRechargeItemInfo> m_ListRecahrgeInfoData = new List<EventRechargeItemInfo>();
	
	public Protocol_eventrecharge( int iPG, string kID, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.eventrecharge, _networkManager.GetProtocolURL( ProtocolType.eventrecharge ), onReceiveDelegate )
	{
		m_iPG = iPG;
        m_KID = kID;
	}

	public List<EventRechargeItemInfo> RecahrgeInfoData
	{
		get
		{
			return m_ListRecahrgeInfoData;
		}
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
		data.Add( "p", m_iPG );
        data.Add( "kid", m_KID );
	}

	protected override void ParseData( Dictionary<string, object> data )
	{
		m_iErrorCode = System.Convert.ToInt32( data["ErrorCode"] );
		
		m_ListRecahrgeInfoData.Clear();
		if( m_iErrorCode == 0 )
		{
			List<object> list = new List<object>();
			// The casts assume itemlist is a List<object> of Dictionary<string, object> entries;
			// any other shape throws InvalidCastException, and a missing key in an entry throws
			// before that item is added.
			list = ( List<object> )data["itemlist"];
			
			for( int i = 0; i < list.Count; ++i )
			{
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic = ( Dictionary<string, object> )list[i];
				
				EventRechargeItemInfo infoData = new EventRechargeItemInfo();
				infoData.ProductId = System.Convert.ToInt32( dic["ProductId"] );
                infoData.PGProductCode = dic["PGProductCode"].ToString();
				infoData.Name = dic["Name"].ToString();
				infoData.RechargeAmount = System.Convert.ToInt32( dic["RechargeAmount"] );
				infoData.GameBalance = System.Convert.ToInt32( dic["GameBalance"] );
				infoData.PayGameBalance = System.Convert.ToInt32( dic["PayGameBalance"] );
				infoData.FreeGameBalance = System.Convert.ToInt32( dic["FreeGameBalance"] );
				infoData.GameMoneyBalance = System.Convert.ToInt32( dic["GameMoneyBalance"] );
				infoData.GoodsIndex = System.Convert.ToInt32( dic["GoodsIndex"]);
				
				m_ListRecahrgeInfoData.Add( infoData );
			}
		}

		_onReceiveDelegate( this );
	}
}
