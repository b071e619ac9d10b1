/*
 * Sends a naming-event reward request keyed by kid alone and reports the server's ErrorCode to the
 * receive delegate. The constructor logs the URL and kid, and ErrorCode reads -1 until ParseData
 * has run.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_namingeventreward : AProtocol
{
    private String kid;
    private int m_iErrorCode = -1;

    public Protocol_namingeventreward(string _kid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.namingeventreward, _networkManager.GetProtocolURL(ProtocolType.namingeventreward), onReceiveDelegate)
    {
        kid = _kid;
        Debug.Log("Url : " + _networkManager.GetProtocolURL(ProtocolType.namingeventreward));
        Debug.Log("Naming Event Reward : " + kid);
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
        data.Add("kid", kid);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // Read without a key check, so a reply lacking ErrorCode throws and the delegate is not
        // called.
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);
        _onReceiveDelegate(this);
    }

    #endregion
}
