/*
 * iOS counterpart of the recharge request. It sends the same wid, kid, sid, charge, pay amount,
 * encrypt key and "pf" value. The receipt is sent as order id, product id and the original JSON
 * under "adata", with no buy time or signature. NetworkManager.IsEncryption again decides whether
 * the receipt fields go into the main request or only into the dictionaries built by BuildPData
 * and BuildGData. ParseData keeps ErrorCode and ErrorMsg and reads Balance only when the code is
 * 0.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

// gamemoney request
public class Protocol_rechargeforios : AProtocol
{
    private int m_iWid;    
    private string m_Kid;
    private int m_iSid;
    /// <summary>
    /// Held as a float, unlike the int charge of Protocol_recharge, so fractional amounts reach the
    /// rounding in BuildData.
    /// </summary>
    private float m_iChargeMoney;
    private float m_iPayMoney;
    private string m_strRecvPGOrderID;
    private string m_strRecvPGProductID;

    private string m_strOriginalJSon;
    private string m_strEncryptKey;



    private string m_strErrorMsg;

    private int m_iBalance;
    private int m_iErrorCode = -1;

    //[요청]
    //. 요청자 WID

    public Protocol_rechargeforios(int iWid, string kid, NetRecharge netRecharge, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.rechargeforios, _networkManager.GetProtocolURL(ProtocolType.rechargeforios ), onReceiveDelegate)
    {
        m_Kid = kid;
        m_iWid = iWid;

        m_iSid = netRecharge.In_Sid;
        m_iChargeMoney = netRecharge.In_ChargeMoney;
        m_iPayMoney = netRecharge.In_PayMoney;
        m_strEncryptKey = netRecharge.In_EncryptKey;

        m_strRecvPGOrderID = netRecharge.In_RecvPGOrderID;
        m_strRecvPGProductID = netRecharge.In_RecvPGProductID;
        m_strOriginalJSon = netRecharge.In_OriginalJSon;

        string strLog = "Create : {0}, {1}, {2}, {3}, {4}, {5} ";
        string strSrecvPGBuyTime = string.Format(strLog, m_iWid, m_iSid, m_iChargeMoney, m_iPayMoney, m_strRecvPGOrderID, m_strRecvPGProductID);
        Debug.Log(strSrecvPGBuyTime);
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

    public int Balance
    {
        get
        {
            return m_iBalance;
        }
    }


    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
        data.Add("kid", m_Kid);
        
        data.Add("sid", m_iSid);
        // Math.Round rounds half to even and the result is sent as a double: 2.5 becomes 2 and 3.5
        // becomes 4.
        data.Add("a", Math.Round(m_iChargeMoney));
        // Sent as two-decimal text: 0.99 stays "0.99" and 1 becomes "1.00".
        data.Add("r", m_iPayMoney.ToString("F2"));
        data.Add("k", m_strEncryptKey);

        data.Add("pf", "dv");

		// Logs the raw charge amount, not the rounded value sent under "a".
		Debug.Log("Recharge (BuildData - wid,sid,a,r) : " + m_iWid.ToString() + " / " + m_iSid.ToString() + " / " + m_iChargeMoney.ToString() + " / " + m_iPayMoney.ToString());

        if (MyApplication.Instance.NetworkManager.IsEncryption == false) //Server Encryption
        {
            data.Add("oid", m_strRecvPGOrderID);
            data.Add("pid", m_strRecvPGProductID);
            data.Add("adata", m_strOriginalJSon);
        }




    }

    public override void BuildPData(Dictionary<string, object> pdata)
    {
        pdata.Add("oid", m_strRecvPGOrderID);
        pdata.Add("pid", m_strRecvPGProductID);
    }

    public override void BuildGData(Dictionary<string, object> gdata)
    {
        gdata.Add("adata", m_strOriginalJSon);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        m_iErrorCode = Convert.ToInt32(pvErrorCode);

        m_strErrorMsg = data["ErrorMsg"].ToString();

        // Balance is parsed only on success; on failure it keeps its earlier value.
        if (m_iErrorCode == 0)
        {
            var pvBalance = data["Balance"];
            m_iBalance = Convert.ToInt32(pvBalance);
        }

        _onReceiveDelegate(this);
    }

    #endregion


}
