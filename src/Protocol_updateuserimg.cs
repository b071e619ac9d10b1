/*
 * Sends a wid and an image URL to the updateuserimg protocol. It stores the returned URL both on
 * this object and on the shared user info before calling the receive delegate.
 */
using System;
using System.Collections.Generic;

public class Protocol_updateuserimg : AProtocol
{
    #region Variables

    private int m_iWid;
    private string m_strImgUrl;

    #endregion

    #region Write

    #region Constructor

    public Protocol_updateuserimg(int iWid, string strImgUrl, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
                                : base(ProtocolType.updateuserimg, _networkManager.GetProtocolURL(ProtocolType.updateuserimg), onReceiveDelegate)
    {
        m_iWid = iWid;
        m_strImgUrl = strImgUrl;
    }

    #endregion

    #region Method

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
        data.Add("i", m_strImgUrl);
    }

    #endregion

    #endregion

    #region Read

    #region Variables

    private string m_strNewImgUrl;
    private int m_iErrorCode = -1;

    #endregion

    #region Property

    public string NewImgUrl
    {
        get
        {
            return m_strNewImgUrl;
        }
    }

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
        // The URL from the reply is written into the user info whatever the ErrorCode, so the
        // updated UserImgUrl is already set when the delegate runs. A missing ErrorCode or
        // NewImgUrl key throws first and leaves the user info untouched.
        UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();

        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);
        m_strNewImgUrl = data["NewImgUrl"].ToString();

        userInfo.UserImgUrl = m_strNewImgUrl;

        _onReceiveDelegate(this);
    }

    #endregion

    #endregion
}
