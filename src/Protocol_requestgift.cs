/*
 * Sends a gift request from one wid to another with an encrypt key, under the short keys "s"
 * (sender), "r" (receiver) and "k" (key). Only the server's ErrorCode comes back through the
 * receive delegate, and it reads -1 until a reply is parsed.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_requestgift : AProtocol
{
    private int m_iSenderWid;
    private int m_iReceiverWid;
    private string m_strEncryptKey;

    private int m_iErrorCode = -1;

    //[요청]
    //. 요청자 WID

    public Protocol_requestgift(int iSenderWid, int iReceiverWid, string strEncryptKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.requestgift, _networkManager.GetProtocolURL(ProtocolType.requestgift ), onReceiveDelegate)
    {
        m_iSenderWid = iSenderWid;
        m_iReceiverWid = iReceiverWid;
        m_strEncryptKey = strEncryptKey;
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("s", m_iSenderWid);
        data.Add("r", m_iReceiverWid);
        data.Add("k", m_strEncryptKey);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        // A reply without ErrorCode throws here, and the delegate is not invoked.
        m_iErrorCode = Convert.ToInt32(pvErrorCode);

        _onReceiveDelegate(this);
    }


    #endregion
}
