/*
 * Requests friend records for the string of kids given to the constructor and turns the reply's
 * "friends" array into FriendsMemberUnitInfo entries. ParseData rebuilds the list, invokes the
 * callback, then clears the list again, so Count and GetFriendMemberInfoData only return data
 * while the callback runs.
 */
using System;
using System.Collections.Generic;

public class Protocol_getfriendsmember : AProtocol
{
    private List<FriendsMemberUnitInfo>m_ListFriendMemberDataData = new List<FriendsMemberUnitInfo>();
    private string m_strKids;

    public Protocol_getfriendsmember(string strKids, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
    : base(ProtocolType.getfriendsmember, _networkManager.GetProtocolURL(ProtocolType.getfriendsmember), onReceiveDelegate)
    {
        m_strKids = strKids;
    }
    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {       
        data.Add("kids", m_strKids);
        data.Add("pf", "dv");
    }
    
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_ListFriendMemberDataData.Clear();
        List<object> jsonData = new List<object>();
        // Assumes "friends" is a list whose items are string-keyed dictionaries; any other shape
        // throws InvalidCastException.
        jsonData = (List<object>)data["friends"];
        for ( int i = 0; i < jsonData.Count; ++i )
        {
            Dictionary<string, object> tempData = new Dictionary<string, object>();
            tempData = (Dictionary<string, object>)jsonData[i];
            FriendsMemberUnitInfo memberData = new FriendsMemberUnitInfo();
            memberData.ProviderUid = tempData["ProviderUid"].ToString();
            memberData.Wid = Convert.ToInt32(tempData["Wid"]);
            // The reply's ConnectId is stored as SocialIdentifier.
            memberData.SocialIdentifier = tempData["ConnectId"].ToString();                      
            
            m_ListFriendMemberDataData.Add(memberData);
            // Safe to clear because the needed values were already copied into memberData.
            tempData.Clear();
        }
        jsonData.Clear();
        
        _onReceiveDelegate(this);

        // After the callback returns, Count is 0, so callers must copy the entries they need
        // during the callback.
        m_ListFriendMemberDataData.Clear();
    }

    public int Count()
    {
    	return m_ListFriendMemberDataData.Count;
    }

    public FriendsMemberUnitInfo GetFriendMemberInfoData(int iIndex)
    {
        // An out-of-range index returns null instead of throwing.
        if (iIndex < 0 || iIndex >= m_ListFriendMemberDataData.Count) return null;
        return m_ListFriendMemberDataData[iIndex];
    }
}
