/*
 * Sends a wid and a new nickname to the updateusernick protocol under keys wid and n. It reads
 * back an error code and the nickname the server returns.
 */
using System;
using System.Collections.Generic;

public class Protocol_updateusernick : AProtocol
{
    #region Variables

    private int m_iWid;
    private string m_strNickName;

    #endregion

    #region Write

    #region Constructor

    public Protocol_updateusernick(int iWid, string strNickName, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                                    : base(ProtocolType.updateusernick, _networkManager.GetProtocolURL(ProtocolType.updateusernick), onReceiveDelegate)
    {
        m_iWid = iWid;
        m_strNickName = strNickName;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
        data.Add("n", m_strNickName);
    }

    #endregion

    #endregion

    #region Read

    #region Variables

    private int m_iErrorCode = -1;
    /// <summary>
    /// Null until ParseData has read a reply.
    /// </summary>
    private string m_strNewNickName;

    #endregion

    #region Property

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    public string NewNickName
    {
        get
        {
            return m_strNewNickName;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The reply's nickname comes from key NewNick and is only stored on this object; this handler
    /// does not write it into the user info. A missing key throws before the delegate.
    /// </summary>
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);
        m_strNewNickName = data["NewNick"].ToString();

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
