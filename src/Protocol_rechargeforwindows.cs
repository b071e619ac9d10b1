/*
 * Windows counterpart of the recharge request, matching the iOS one except that the receipt JSON
 * goes under "mdata". That JSON is URL-escaped once in the constructor, so BuildData and
 * BuildGData both send the escaped text. IsEncryption again chooses between sending order id,
 * product id and receipt in the main request or only through BuildPData and BuildGData. Replies
 * set ErrorCode and ErrorMsg, plus Balance only when ErrorCode is 0, before the delegate runs.
 * Unlike the other two recharge requests, nothing is logged.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

// gamemoney request
public class Protocol_rechargeforwindows : AProtocol
{
    private int m_iWid;    
    private string m_Kid;
    private int m_iSid;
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

    public Protocol_rechargeforwindows(int iWid, string kid, NetRecharge netRecharge, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.rechargeforwindows, _networkManager.GetProtocolURL(ProtocolType.rechargeforwindows ), onReceiveDelegate)
    {
        m_Kid = kid;
        m_iWid = iWid;

        m_iSid = netRecharge.In_Sid;
        m_iChargeMoney = netRecharge.In_ChargeMoney;
        m_iPayMoney = netRecharge.In_PayMoney;
        m_strEncryptKey = netRecharge.In_EncryptKey;

        m_strRecvPGOrderID = netRecharge.In_RecvPGOrderID;
        m_strRecvPGProductID = netRecharge.In_RecvPGProductID;
        // The field already holds the escaped form, so code that sends it must not escape it
        // again.
        m_strOriginalJSon = UnityEngine.WWW.EscapeURL(netRecharge.In_OriginalJSon);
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
        // Rounds half to even: a charge of 2.5 is sent as 2 and 3.5 as 4.
        data.Add("a", Math.Round(m_iChargeMoney));
        data.Add("r", m_iPayMoney.ToString("F2"));
        data.Add("k", m_strEncryptKey);

        data.Add("pf", "dv");

        if (MyApplication.Instance.NetworkManager.IsEncryption == false) //Server Encryption
        {
            data.Add("oid", m_strRecvPGOrderID);
            data.Add("pid", m_strRecvPGProductID);
            data.Add("mdata", m_strOriginalJSon);
        }




    }

    public override void BuildPData(Dictionary<string, object> pdata)
    {
        pdata.Add("oid", m_strRecvPGOrderID);
        pdata.Add("pid", m_strRecvPGProductID);
    }

    public override void BuildGData(Dictionary<string, object> gdata)
    {
        gdata.Add("mdata", m_strOriginalJSon);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        m_iErrorCode = Convert.ToInt32(pvErrorCode);

        // ErrorMsg is taken from every reply, whatever the code.
        m_strErrorMsg = data["ErrorMsg"].ToString();

        if (m_iErrorCode == 0)
        {
            var pvBalance = data["Balance"];
            // Reached only when ErrorCode is 0; otherwise Balance keeps its earlier value.
            m_iBalance = Convert.ToInt32(pvBalance);
        }

        _onReceiveDelegate(this);
    }

    #endregion


}
