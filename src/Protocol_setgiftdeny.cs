/*
 * Sends a wid and a deny state to the setgiftdeny protocol under keys wid and d. It then stores
 * the reply's error code and calls the receive delegate with this object.
 */
using System;
using System.Collections.Generic;

public class Protocol_setgiftdeny : AProtocol
{
    #region Variable

    private int m_iWid;

    /// <summary>
    /// Passed through unchanged as an int; no range is checked here.
    /// </summary>
    private int m_iDenyState;

    #endregion

    #region Write

    #region Constructor

    public Protocol_setgiftdeny(int iWid, int iDenyState, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                             : base(ProtocolType.setgiftdeny, _networkManager.GetProtocolURL(ProtocolType.setgiftdeny), onReceiveDelegate)
    {
        m_iWid = iWid;

        m_iDenyState = iDenyState;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
        data.Add("d", m_iDenyState);
    }

    #endregion

    #endregion

    #region Read

    #region Variable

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
    /// ErrorCode keeps -1 until this runs; a missing or non-numeric ErrorCode throws before the
    /// delegate.
    /// </summary>
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
