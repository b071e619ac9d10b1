/*
 * Sends a leave-cancel request that carries only the wid, and reports the server's ErrorCode
 * through the receive delegate. The constructor logs the target URL and the wid. ParseData logs
 * the converted code before invoking the delegate, and Wid lets the handler see which id the
 * request was for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_leavecancel : AProtocol
{
    private int m_iWid;

    private int m_iErrorCode = -1;

    //[요청]
    //. 용병단 Id

    public Protocol_leavecancel(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.leavecancel, _networkManager.GetProtocolURL(ProtocolType.leavecancel ), onReceiveDelegate)
    {
        m_iWid = iWid;
        Debug.Log("Url : " + _networkManager.GetProtocolURL(ProtocolType.leavecancel));
        Debug.Log("Leave Cancel : " + m_iWid);
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    public int Wid
    {
        get
        {
            return m_iWid;
        }
    }


    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        // ErrorCode reads -1 until a reply has been parsed here.
        m_iErrorCode = Convert.ToInt32(pvErrorCode);
        Debug.Log("Protocol_leavecancel Recv : " + m_iErrorCode);
        _onReceiveDelegate(this);
    }

    #endregion
}
