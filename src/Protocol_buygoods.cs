/*
 * Sends a purchase request with the wid, kid, goods id, an extra value and a key. On reply, it
 * stores the result code, the goods fields and the message for the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_buygoods : AProtocol 
{
	int m_iWid;
	string m_strProviderUid;
	int m_iGid;
	int m_iExtraVal;
	/// <summary>
	/// Posted as the field "k".
	/// </summary>
	string m_strEncryptKey;

	int m_iGoodsIndex;
	GoodsType m_eType;
	int m_iBalance;
	int m_iGameBalance;
	string m_strErrorMsg;

	/// <summary>
	/// Remains -1 until a reply is parsed.
	/// </summary>
	int m_iErrorCode = -1;

	public int ErrorCode
	{
		get { return m_iErrorCode; }
	}
	public int GoodsIndex
	{
		get { return m_iGoodsIndex; }
	}
	public GoodsType Type
	{
		get { return m_eType; }
	}
	public int Balance
	{
		get { return m_iBalance; }
	}
	public int GameBalance
	{
		get { return m_iGameBalance; }
	}
	public string ErrorMsg
	{
		get { return m_strErrorMsg; }
	}
	public int BonusCash { get; private set; }

	public Protocol_buygoods(int iWid,
	                         string strProviderUid, 
	                         int iGid, 
	                         int iExtraVal, 
	                         string strEncryptKey,
	                         DelegateProtocol onReceiveDelegate,NetworkManager _networkManager) : base(ProtocolType.buygoods, _networkManager.GetProtocolURL(ProtocolType.buygoods), onReceiveDelegate)
	{
		m_iWid             = iWid;
		m_strProviderUid   = strProviderUid;
		m_iGid             = iGid;
		m_iExtraVal        = iExtraVal;
		m_strEncryptKey    = strEncryptKey;
	}

	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{
		data.Add("wid", m_iWid);
		data.Add("kid", m_strProviderUid);
		data.Add("gid", m_iGid);
		data.Add("e", m_iExtraVal);
		data.Add("k", m_strEncryptKey);
		data.Add("pf", "dv");
	}

	protected override void ParseData(Dictionary<string, object> data)
	{
		m_iErrorCode             = System.Convert.ToInt32(data["ErrorCode"]);
		// The goods index, type, balances and BonusCash are read only when ErrorCode is 0. On
		// failure they keep their defaults, which is 0.
		if( m_iErrorCode == 0 )
		{
			m_iGoodsIndex            = System.Convert.ToInt32(data["GoodsIndex"]);
			m_eType                  = (GoodsType)System.Convert.ToInt32(data["Type"]);
			m_iBalance               = System.Convert.ToInt32(data["Balance"]);
			m_iGameBalance           = System.Convert.ToInt32(data["GameBalance"]);
            BonusCash = System.Convert.ToInt32(data["BonusCash"]);
		}
		// "ErrorMsg" is read on success as well as on failure, so every reply must contain it. If
		// it is missing, the lookup throws before the delegate is reached.
		m_strErrorMsg             = data["ErrorMsg"].ToString();
		
		_onReceiveDelegate( this );
	}
	
}
