/*
 * Groups notice entries by NoticeType in a dictionary of lists. AddNoticeInfo creates a type's
 * list on its first entry and then appends in arrival order. The getters look up a single type's
 * list. A missing type gives null or 0 rather than throwing.
 */
using System.Collections;
using System.Collections.Generic;

public class NoticeInfo
{
    Dictionary<NoticeType, List<NoticeUnitInfo>> m_DicUnitInfos = new Dictionary<NoticeType, List<NoticeUnitInfo>>();

    public void AddNoticeInfo(NoticeUnitInfo info)
    {
        if (false == m_DicUnitInfos.ContainsKey(info.NoticeType))
        {
            m_DicUnitInfos[info.NoticeType] = new List<NoticeUnitInfo>();
        }

        m_DicUnitInfos[info.NoticeType].Add(info);
    }

    public void ClearNoticeInfo()
    {
        m_DicUnitInfos.Clear();
    }

    public NoticeUnitInfo GetInfoFirst(NoticeType type)
    {
        if (m_DicUnitInfos.ContainsKey(type))
        {
            // Index 0 exists here because lists are only created inside AddNoticeInfo just before
            // an append, and ClearNoticeInfo drops whole entries rather than emptying lists.
            return m_DicUnitInfos[type][0];
        }

        return null;
    }

    public IEnumerator GetNoticeEnumeratorDic()
    {
        return m_DicUnitInfos.GetEnumerator();
    }

    public IEnumerator GetNoticeEnumeratorList(NoticeType type)
    {
        if (m_DicUnitInfos.ContainsKey(type))
        {
            return m_DicUnitInfos[type].GetEnumerator();
        }

        // Callers must check for null before calling MoveNext.
        return null;
    }

    public int GetNoticeEnumeratorCount(NoticeType type)
    {
        if (m_DicUnitInfos.ContainsKey(type))
        {
            return m_DicUnitInfos[type].Count;
        }

        return 0;
    }
}

public class NoticeUnitInfo
{
    // 고객센터 이벤트게시물 공지 : 0, 비밀 Push 메시지 코드 : 1
    private NoticeType m_eNoticeType;
    public NoticeType NoticeType { get { return m_eNoticeType; } set { m_eNoticeType = value; } }

    private string m_strContent;
    public string Content { get { return m_strContent; } set { m_strContent = value; } }

}
