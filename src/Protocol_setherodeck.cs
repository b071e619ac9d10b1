/*
 * Sends a wid and three strings, jump, smash and fly, to the setherodeck protocol under keys wid,
 * j, s and f. The reply gives an error code and, for one error code, an InvalidHids value.
 */
using System;
using System.Collections.Generic;

public class Protocol_setherodeck : AProtocol
{
    #region Variable

    private int m_iWid;
    private string m_strJump;
    private string m_strSmash;
    private string m_strFly;

    #endregion

    #region Write

    #region Constructor

    public Protocol_setherodeck(int iWid, string strJump, string strSmash, string strFly, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                             : base(ProtocolType.setherodeck, _networkManager.GetProtocolURL(ProtocolType.setherodeck), onReceiveDelegate)
    {
        m_iWid = iWid;
        m_strJump = strJump;
        m_strSmash = strSmash;
        m_strFly = strFly;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
        data.Add("j", m_strJump);
        data.Add("s", m_strSmash);
        data.Add("f", m_strFly);
    }

    #endregion

    #endregion

    #region Read

    #region Variable

    private int m_iErrorCode = -1;
    /// <summary>
    /// Stays 0 unless the reply's error code is 5003.
    /// </summary>
    private int m_iInvalidHids = 0;

    #endregion

    #region Property

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    public int InvalidHids
    {
        get
        {
            return m_iInvalidHids;
        }
    }

    #endregion

    #region Method

    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);

        // InvalidHids is read only for error code 5003, and the key must then be present, or the
        // dictionary lookup throws before the delegate. For any other code, including 0, the
        // property stays 0.
        if (m_iErrorCode == 5003)
            m_iInvalidHids = Convert.ToInt32(data["InvalidHids"]);

        _onReceiveDelegate(this);
    }

    #endregion
    #endregion
}
