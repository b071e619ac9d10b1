/*
 * Sends a review-event reward request for a wid with the fixed "pf" value "dv" and reads back
 * ErrorCode and Balance. Both start at -1, so a handler can tell an unparsed object from one
 * holding server values.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_revieweventreward : AProtocol
{
    private int iWid;
    private int m_iErrorCode = -1;
    private int m_iBalance = -1;

    public Protocol_revieweventreward(int _iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.revieweventreward, _networkManager.GetProtocolURL(ProtocolType.revieweventreward), onReceiveDelegate)
    {
        iWid = _iWid;
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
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
        data.Add("wid", iWid);
        data.Add("pf", "dv");
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);
        // Balance is read whatever the ErrorCode, so every reply must carry it or the parse throws
        // before the delegate runs.
        m_iBalance = Convert.ToInt32(data["Balance"]);
        _onReceiveDelegate(this);
    }

    #endregion
}
