/*
 * Sends three values under the keys "w", "c" and "k". On reply, it records ErrorCode and, when
 * that is 0, the new balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Protocol_checkcoupon : AProtocol 
{
	int w = 0;
	string c;
	string k;
	
	/// <summary>
	/// A public field that stays 0 unless the reply has ErrorCode 0. In that case it holds the
	/// reply's "Balance".
	/// </summary>
	public int m_Balance = 0;

	int m_iErrorCode = -1;
	public int ErrorCode
	{
		get { return m_iErrorCode; }
	}

	public Protocol_checkcoupon (int iWid, string couponSerial, string encriptKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager) : base(ProtocolType.checkcoupon, _networkManager.GetProtocolURL(
		ProtocolType.checkcoupon), onReceiveDelegate)
	{
		this.w = iWid;
		this.c = couponSerial;
		this.k = encriptKey;
	}

	protected override void BuildData (Dictionary <string , object > data , ref string addParam)
	{
		data.Add("w",  w);
        data.Add("c",  c);
		data.Add("k",  k);
	}

	protected override void ParseData (Dictionary <string , object > data)
	{
		m_iErrorCode = System.Convert.ToInt32(data["ErrorCode"]);

		if(m_iErrorCode == 0)
		{
			m_Balance = System.Convert.ToInt32(data["Balance"]);
		}
		
		_onReceiveDelegate( this );
	}
}
