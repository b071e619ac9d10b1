/*
 * Fetches the notice list with an empty request and converts each "noticelist" entry into a
 * NoticeUnitInfo. Its integer NoticeType is cast to the NoticeType enum and its Content is taken
 * as text. The list is filled, passed to the delegate, then cleared, so GetNoticeInfoDataLength
 * and GetNoticeInfoData return notices only during the callback. PNoticeInfo is a plain holder of
 * a type number and a content string, and Protocol_notice does not use it.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class PNoticeInfo
{
    private int m_iNoticeType;
    public int NoticeType { get { return m_iNoticeType; } set { m_iNoticeType = value; } }

    private String m_strContent;
    public String Content { get { return m_strContent; } set { m_strContent = value; } }
}

// Notice Info Get Protocols
public class Protocol_notice : AProtocol
{
    private List<NoticeUnitInfo> m_ListNoticeData = new List<NoticeUnitInfo>();


    public Protocol_notice(DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.notice, _networkManager.GetProtocolURL(ProtocolType.notice), onReceiveDelegate)
    {
    }

    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        m_ListNoticeData.Clear();
        
        List<object> pList = new List<object>();
        pList = data["noticelist"] as List<object>;
        for (int i = 0; i < pList.Count; ++i)
        {
            Dictionary<string, object> pDic = new Dictionary<string, object>();
            pDic = pList[i] as Dictionary<string, object>;

            var pvType = pDic["NoticeType"];
            
            NoticeUnitInfo pNotice = new NoticeUnitInfo();
            // The cast accepts any integer, including values that match no named NoticeType
            // member.
            pNotice.NoticeType = (NoticeType)Convert.ToInt32(pvType);
            pNotice.Content = pDic["Content"].ToString();
            m_ListNoticeData.Add(pNotice);
            // pDic refers to the entry inside the reply itself, so clearing it empties that reply
            // entry, not a copy.
            pDic.Clear();
        }
        pList.Clear();

        _onReceiveDelegate(this);
        m_ListNoticeData.Clear();
    }

    #endregion

    public int GetNoticeInfoDataLength()
    {
        return m_ListNoticeData.Count;
    }

    public NoticeUnitInfo GetNoticeInfoData(int iIndex)
    {
        if (iIndex < 0 || iIndex >= m_ListNoticeData.Count)
        {
            return null;
        }
        return m_ListNoticeData[iIndex];
    }
}
