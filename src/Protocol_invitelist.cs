/*
 * Requests the list of invited users for a wid and exposes their ProviderUid strings. ParseData
 * reads both totals and, when InviteCount is above zero, collects every non-null ProviderUid from
 * "inviteusers". It then invokes the delegate if one was given and empties the list, so Count and
 * GetInviteUserData return data only while the delegate runs.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class PInviteUserInfo
{
}

public class Protocol_invitelist : AProtocol
{
    private int m_iWid;

    private int m_iInviteCount;

    private List<String> m_ListInviteUserData = new List<String>();

    public Protocol_invitelist(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.invitelist, _networkManager.GetProtocolURL(ProtocolType.invitelist), onReceiveDelegate)
    {
        m_iWid = iWid;
    }

    public int InviteCount
    {
        get
        {
            return m_iInviteCount;
        }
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
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        m_ListInviteUserData.Clear();

        m_iInviteCount = Convert.ToInt32(data["InviteCount"]);
        InviteTodayCount = Convert.ToInt32(data["InviteTodayCount"]);

        // With an InviteCount of zero or less, "inviteusers" is not read at all and the list stays
        // empty.
        if( m_iInviteCount > 0 )
        {
            List<object> pList = new List<object>();
            pList = data["inviteusers"] as List<object>;
            for (int i = 0; i < pList.Count; ++i)
            {
                Dictionary<string, object> pDic = new Dictionary<string, object>();
                pDic = pList[i] as Dictionary<string, object>;

                // A null ProviderUid becomes the text "null", which the next check filters out; a
                // uid whose actual text is "null" is dropped the same way.
                string strProviderUid = pDic["ProviderUid"] != null ? pDic["ProviderUid"].ToString() : "null";
                Debug.Log("strProviderUid : " + strProviderUid);
                if (strProviderUid != "null")
                {
                    m_ListInviteUserData.Add(strProviderUid);
                }
                pDic.Clear();
            }
            pList.Clear();
        }
        // The delegate is checked for null here, so this request can be sent without a handler.
        if (_onReceiveDelegate != null)
        {
            _onReceiveDelegate.Invoke(this);
        }
        m_ListInviteUserData.Clear();
    }

    #endregion

    public int Count()
    {
        return m_ListInviteUserData.Count;
    }

    /// <summary>
    /// Out-of-range indexes, including any index used after the callback has returned, yield null
    /// instead of throwing.
    /// </summary>
    public string GetInviteUserData(int iIndex)
    {
        if (iIndex < 0 || iIndex >= m_ListInviteUserData.Count)
        {
            return null;
        }
        return m_ListInviteUserData[iIndex];
    }
}
