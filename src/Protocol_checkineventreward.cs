/*
 * Sends the wid with a fixed "pf" value. On reply, it stores ErrorCode, the two balances and the
 * package id, then calls the delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_checkineventreward : AProtocol
{
	int m_iWid;
	int m_Balance;
	int m_GoldBalance;
	int m_GoodsPackageID;

	int m_iErrorCode = -1;
	
	public  int Balance
	{
		get  {return m_Balance;}
	}
	
	public  int GoldBalance
	{
		get  {return m_GoldBalance;}
	}
	
	public  int GoodsPackageID
	{
		get  {return m_GoodsPackageID;}
	}
	
	public int ErrorCode
	{
		get { return m_iErrorCode;}
	}
	public Protocol_checkineventreward(int _iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager) : base(ProtocolType.checkineventreward, _networkManager.GetProtocolURL(
		ProtocolType.checkineventreward), onReceiveDelegate)
	{
		m_iWid           = _iWid;
	}

	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("wid", m_iWid);
		data.Add("pf", "dv");
	}

	protected override void ParseData(Dictionary<string, object> data)
	{
		// All four keys are read whatever the error code is, so an error reply must still contain
		// every key. If any key is missing, the lookup throws, the base class logs it, and the
		// delegate is not called.
		m_iErrorCode  = System.Convert.ToInt32(data["ErrorCode"]);
		m_Balance = System.Convert.ToInt32(data["Balance"]);
		m_GoldBalance = System.Convert.ToInt32(data["GoldBalance"]);
		m_GoodsPackageID = System.Convert.ToInt32(data["GoodsPackageID"]);
		_onReceiveDelegate( this );
	}
}
