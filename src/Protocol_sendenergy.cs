/*
 * Request and response for the sendenergy protocol. Three constructor values go out under keys s,
 * r and k, and the reply's ErrorCode is stored before the receive delegate is called with this
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_sendenergy : AProtocol
{
    #region Variables

    private int m_iSWid;
    private int m_iRWid;
    private string m_strKey;

    #endregion

    #region Write

    #region Constructor

    public Protocol_sendenergy(int iSWid, int iRWid, string strKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                             : base(ProtocolType.sendenergy, _networkManager.GetProtocolURL(ProtocolType.sendenergy), onReceiveDelegate)
    {
        m_iSWid = iSWid;
        m_iRWid = iRWid;
        m_strKey = strKey;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("s", m_iSWid);
        data.Add("r", m_iRWid);
        data.Add("k", m_strKey);
    }

    #endregion

    #endregion

    #region Read

    #region Variables

    /// <summary>
    /// -1 until ParseData has read a reply.
    /// </summary>
    private int m_iErrorCode = -1;

    #endregion

    #region Property

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    #endregion

    #region Method

    /// <summary>
    /// A missing ErrorCode key throws KeyNotFoundException, and a non-numeric value makes
    /// Convert.ToInt32 throw; either way this happens before the delegate is called.
    /// </summary>
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
