/*
 * Request and response for the sendgift protocol. Sender, receiver, goods index and a key are
 * sent, and the reply's error code is stored before the receive delegate fires.
 */
using System;
using System.Collections.Generic;

public class Protocol_sendgift : AProtocol
{
    #region Variables

    private int m_iSenderWid;
    /// <summary>
    /// Filled from the constructor's iReceiverWid argument and sent under key r.
    /// </summary>
    private int m_iReceiverKid;
    private int m_iGoodsIndex;
    private string m_strEncryptKey;

    #endregion

    #region Write

    #region Constructor

    public Protocol_sendgift(int iSenderWid, int iReceiverWid, int iGoodsIndex, string strEncryptKey, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                          : base(ProtocolType.sendgift, _networkManager.GetProtocolURL(ProtocolType.sendgift), onReceiveDelegate)
    {
        m_iSenderWid = iSenderWid;
        m_iReceiverKid = iReceiverWid;
        m_iGoodsIndex = iGoodsIndex;
        m_strEncryptKey = strEncryptKey;
    }

    #endregion

    #region Method

    /// <summary>
    /// Keys s, r, g and k carry sender, receiver, goods index and key, in that order.
    /// </summary>
    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("s", m_iSenderWid);
        data.Add("r", m_iReceiverKid);
        data.Add("g", m_iGoodsIndex);
        data.Add("k", m_strEncryptKey);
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

    #endregion

    #region Method

    /// <summary>
    /// ErrorCode stays -1 if this line is never reached. A missing or non-numeric ErrorCode throws
    /// here, so the delegate is not called.
    /// </summary>
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
