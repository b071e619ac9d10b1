/*
 * Sends a game-money recharge for a wid and kid with the sid, charge amount, paid amount, encrypt
 * key and payment receipt details (order id, product id, buy time, original JSON, signature).
 * NetworkManager.IsEncryption decides where the receipt fields go. When it is false, BuildData
 * puts them in the main request. When it is true, BuildData omits them and BuildPData, BuildGData
 * and BuildSData place the same values into separate dictionaries. ParseData stores ErrorCode and
 * ErrorMsg, reads Balance only when ErrorCode is 0, then invokes the delegate.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

// gamemoney request
public class Protocol_recharge : AProtocol
{
    private int m_iWid;
    private String m_iKid;
    private int m_iSid;
    private int m_iChargeMoney;
    private float m_iPayMoney;
    private string m_strRecvPGOrderID;
    private string m_strRecvPGProductID;
    private string m_strRecvPGBuyTime;

    private string m_strOriginalJSon;
    private string m_strSignature;
    private string m_strEncryptKey;



    private string m_strErrorMsg;

    private int m_iBalance;
    private int m_iErrorCode = -1;

    //[요청]
    //. 요청자 WID

    public Protocol_recharge(int iWid, string iKid, NetRecharge netRecharge, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.recharge, _networkManager.GetProtocolURL(ProtocolType.recharge ), onReceiveDelegate)
    {
        m_iWid = iWid;

        m_iKid = iKid;

        m_iSid = netRecharge.In_Sid;
        m_iChargeMoney = netRecharge.In_ChargeMoney;
        m_iPayMoney = netRecharge.In_PayMoney;
        m_strEncryptKey = netRecharge.In_EncryptKey;

        m_strRecvPGOrderID = netRecharge.In_RecvPGOrderID;
        m_strRecvPGProductID = netRecharge.In_RecvPGProductID;
        m_strRecvPGBuyTime = netRecharge.In_RecvPGBuyTime;

        m_strOriginalJSon = netRecharge.In_OriginalJSon;
        m_strSignature = netRecharge.In_Signature;

        // Logs the wid, sid, amounts and receipt ids at creation; the encrypt key, JSON and
        // signature are not part of the log.
        string strLog = "Create : {0}, {1}, {2}, {3} {4} {5} {6}";
        string strSrecvPGBuyTime = string.Format(strLog, m_iWid, m_iSid, m_iChargeMoney, m_iPayMoney, m_strRecvPGOrderID, m_strRecvPGProductID, m_strRecvPGBuyTime);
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
        data.Add("kid", m_iKid);

        data.Add("sid", m_iSid);
        // The int charge is widened to double and rounded, which leaves a whole number unchanged,
        // so a charge of 500 is sent as the double 500.0.
        data.Add("a", Math.Round((double)m_iChargeMoney));
        // Sent as text with two decimals; a pay amount of 1.5 becomes "1.50".
        data.Add("r", m_iPayMoney.ToString("F2"));
        data.Add("k", m_strEncryptKey);

        data.Add("pf", "dv");

        if (MyApplication.Instance.NetworkManager.IsEncryption == false) //Server Encryption
        {
            data.Add("oid", m_strRecvPGOrderID);
            data.Add("pid", m_strRecvPGProductID);
            data.Add("time", m_strRecvPGBuyTime);
            data.Add("gdata", m_strOriginalJSon);

            // The signature is URL-escaped as UTF-8 before sending, and BuildSData escapes it the
            // same way, so both paths send identical text.
            string strEcap = UnityEngine.WWW.EscapeURL(m_strSignature, System.Text.Encoding.UTF8);
            data.Add("s", strEcap);
        }
    }

    public override void BuildPData(Dictionary<string, object> pdata)
    {
        pdata.Add("oid", m_strRecvPGOrderID);
        pdata.Add("pid", m_strRecvPGProductID);
        pdata.Add("time", m_strRecvPGBuyTime);
    }

    public override void BuildGData(Dictionary<string, object> gdata)
    {
        gdata.Add("gdata", m_strOriginalJSon);
    }

    public override void BuildSData(Dictionary<string, object> sdata)
    {
        string strEcap = UnityEngine.WWW.EscapeURL(m_strSignature, System.Text.Encoding.UTF8);
        sdata.Add("s", strEcap);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        m_iErrorCode = Convert.ToInt32(pvErrorCode);

        // ErrorMsg is read for every reply, whether it succeeded or failed.
        m_strErrorMsg = data["ErrorMsg"].ToString();

        // On a non-zero code, Balance keeps its previous value, which is 0 for a new object.
        if (m_iErrorCode == 0)
        {
            var pvBalance = data["Balance"];
            m_iBalance = Convert.ToInt32(pvBalance);
        }

        _onReceiveDelegate(this);
    }

    #endregion


}
