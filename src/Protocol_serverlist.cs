/*
 * Asks the serverlist protocol for a server for the given wid and exposes the returned index, IP
 * and port. The receive delegate is called once all three are stored.
 */
using System;
using System.Collections.Generic;

public class Protocol_serverlist : AProtocol
{
    #region Variables

    private int m_iWid;
    /// <summary>
    /// These three fields are public as well as exposed by the read-only properties below, so other
    /// code can overwrite them.
    /// </summary>
    public int m_iServerIndex;
    public string m_strIP;
    public int m_iPort;

    #endregion

    #region Write

    #region Constructor

    public Protocol_serverlist(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                            : base(ProtocolType.serverlist, _networkManager.GetProtocolURL(ProtocolType.serverlist), onReceiveDelegate)
    {
        m_iWid = iWid;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
    }

    #endregion

    #endregion

    #region Read

    #region Variables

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

    public int ServerIndex
    {
        get
        {
            return m_iServerIndex;
        }
    }

    public string IP
    {
        get
        {
            return m_strIP;
        }
    }

    public int Port
    {
        get
        {
            return m_iPort;
        }
    }

    #endregion

    #region Method

    /// <summary>
    /// ErrorCode is set to 0 here, not read from the reply, so any reply reaching ParseData counts
    /// as success. If ServerIndex, IP or Port is missing, the throw leaves ErrorCode at 0 and the
    /// delegate uncalled.
    /// </summary>
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = 0;

        m_iServerIndex = Convert.ToInt32(data["ServerIndex"]);
        m_strIP = data["IP"].ToString();
        m_iPort = Convert.ToInt32(data["Port"]);

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
