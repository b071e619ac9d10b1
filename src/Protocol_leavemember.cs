/*
 * Sends a leave-member request with the wid and calls the receive delegate on reply without
 * reading anything from it. The handler only learns that a reply arrived, and can read the Wid it
 * was sent for.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_leavemember : AProtocol
{
    private int m_iWid;

    //[요청]
    //. 용병단 Id

    public Protocol_leavemember(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.leavemember, _networkManager.GetProtocolURL(ProtocolType.leavemember), onReceiveDelegate)
    {
        m_iWid = iWid;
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
        // The reply dictionary is ignored entirely.
        _onReceiveDelegate(this);  
    }

    #endregion
}
