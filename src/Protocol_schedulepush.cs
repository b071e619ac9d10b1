/*
 * Sends the four public values d, u, s and t under keys with the same names, and reports the
 * server's ErrorCode through the receive delegate. The fields are public, so they can still change
 * between construction and the moment BuildData copies them into the request.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_schedulepush : AProtocol
{
    public int d;
    public string u;
    public int s;
    public string t;

    private int m_iErrorCode = -1;

    public Protocol_schedulepush(int d, string u, int s, string t, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.schedulepush, _networkManager.GetProtocolURL(ProtocolType.schedulepush ), onReceiveDelegate)
    {
        this.d = d;
        this.u = u;
        this.s = s;
        this.t = t;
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
        data.Add("d", d);
        data.Add("u", u);
        data.Add("s", s);
        data.Add("t", t);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // The value is turned into text and then parsed, so both numeric and string ErrorCode
        // values in the reply end up as an int.
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"].ToString());
        _onReceiveDelegate(this);
    }


    #endregion
}
