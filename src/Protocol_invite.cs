/*
 * Sends an invite request for a wid and kid, tagged with the fixed "pf" value "dv", and reads
 * counters back from the server reply. BuildData fills the request dictionary. ParseData stores
 * ErrorCode, the invite count, both balances, the Hid value and today's invite count. It then
 * always calls the receive delegate with this object, so the handler reads the results through the
 * properties.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_invite : AProtocol
{
    private int m_iWid;
    private string m_strKid;
    private int m_iInviteCount;
    private int m_iBalance;
    private int m_iGoldBalance;
    private int m_iHid;
    private int m_iInviteTodayCount;
    private int m_iErrorCode = -1;

    //[요청]
    //. 요청자 WID

    public Protocol_invite(int iWid, string strKid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager )
        : base(ProtocolType.invite, _networkManager.GetProtocolURL(ProtocolType.invite), onReceiveDelegate)
    {
        m_iWid = iWid;
        m_strKid = strKid;
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    public int InviteCount
    {
        get
        {
            return m_iInviteCount;
        }
    }

    public int Balance
    {
        get
        {
            return m_iBalance;
        }
    }

    public int GoldBalance
    {
        get
        {
            return m_iGoldBalance;
        }
    }

    public int CharacterIdentifier
    {
        get;
        private set;
    }

    public int InviteTodayCount
    {
        get;
        private set;
    }

    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
        data.Add("kid", m_strKid);
        data.Add("pf", "dv");
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // Reset to -1 on every parse so a reused object never reports a code left over from an
        // earlier reply.
        m_iErrorCode = -1;

        if (data.ContainsKey("ErrorCode"))
        {
            // A value that Convert.ToInt32 rejects is swallowed here, leaving ErrorCode at -1.
            try
            {
                // errorcode
                var pvErrorCode = data["ErrorCode"];
                m_iErrorCode = Convert.ToInt32(pvErrorCode);
            }
            catch
            {
            }

            // Counters are read only inside the ErrorCode branch, so a reply without ErrorCode
            // leaves them at their previous values.
            if (data.ContainsKey("InviteCount"))
            {
                try
                {
                    // invitecount
                    var pvInviteCount = data["InviteCount"];
                    m_iInviteCount = Convert.ToInt32(pvInviteCount);

                    // If Balance, GameBalance or Hid is missing or fails to convert, the catch
                    // skips the remaining assignments: fields set before the failure hold new
                    // values and those after it keep their old ones.
                    m_iBalance = Convert.ToInt32(data["Balance"]);
                    m_iGoldBalance = Convert.ToInt32(data["GameBalance"]);
                    CharacterIdentifier = Convert.ToInt32(data["Hid"]);

                    if (data.ContainsKey("InviteTodayCount"))
                    {
                        InviteTodayCount = Convert.ToInt32(data["InviteTodayCount"]);
                    }
                }
                catch
                {
                }
            }
        }

        // Called on every reply, including one without ErrorCode, so handlers must treat -1 as "no
        // code received".
        _onReceiveDelegate(this);
    }

    #endregion
}
