/*
 * Request and response for the sendboast protocol. The constructor takes its URL from
 * NetworkManager, BuildData writes four values, and ParseData reads an error code and then calls
 * the receive delegate with this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_sendboast : AProtocol
{
    #region Variables

    /// <summary>
    /// m_s, m_r, m_ii and m_k hold the constructor's four arguments in order and are sent under
    /// keys s, r, ii and k.
    /// </summary>
    private int m_s;
    private int m_r;
    private int m_ii;
    private string m_k;

    #endregion

    #region Write

    #region Constructor

    public Protocol_sendboast(int sendUserID, int receiveUserID, int itemIndex, string encriptKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                            : base(ProtocolType.sendboast, _networkManager.GetProtocolURL(ProtocolType.sendboast), onReceiveDelegate)
    {
        m_s = sendUserID;
        m_r = receiveUserID;
        m_ii = itemIndex;
        m_k = encriptKey;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("s", m_s);
        data.Add("r", m_r);
        data.Add("ii", m_ii);
        data.Add("k", m_k);
    }

    #endregion

    #endregion

    #region Read

    #region Variables

    /// <summary>
    /// Stays -1 until a reply parses.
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

    protected override void ParseData(Dictionary<string, object> data)
    {
        // A missing or non-numeric ErrorCode is caught and logged here, leaving ErrorCode at -1,
        // and the delegate is still called.
        try
        {
            m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);
        }
        catch
        {
            Debug.Log("SendBoast ParseData Error : " + m_iErrorCode);
        }

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
