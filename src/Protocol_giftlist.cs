/*
 * Requests the gift list for a wid and converts each entry of the reply's "gifts" array into a
 * MailUnitInfo. ParseData rebuilds the list, invokes the callback, then empties the list, so Count
 * and GetMailUnitInfoData only return gifts while the callback runs.
 */
using System;
using System.Collections.Generic;

public class Protocol_giftlist : AProtocol
{
	private int m_iWid;
    private List<MailUnitInfo>m_ListMailUnitInfoData = new List<MailUnitInfo>();
    
    public Protocol_giftlist(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
    : base(ProtocolType.giftlist, _networkManager.GetProtocolURL(ProtocolType.giftlist), onReceiveDelegate)
    {
		m_iWid = iWid;
    }

	protected override void BuildData(Dictionary<string, object> data, ref string addParam)
	{		
		data.Add("wid", m_iWid);
	}
	
	protected override void ParseData(Dictionary<string, object> data)
	{        
        m_ListMailUnitInfoData.Clear();
        List<object> jsonData = new List<object>();
        // Expects "gifts" to be a list of string-keyed dictionaries; any other shape throws
        // InvalidCastException.
        jsonData = (List<object>)data["gifts"];
        for ( int i = 0; i < jsonData.Count; ++i )
        {
            Dictionary<string, object> tempData = new Dictionary<string, object>();
            tempData = (Dictionary<string, object>)jsonData[i];
            MailUnitInfo gifinfo = new MailUnitInfo();
            gifinfo.Sequence = Convert.ToInt32(tempData["Seq"]);
            gifinfo.SenderWid = Convert.ToInt32(tempData["SenderWid"]);
            gifinfo.ItemType = Convert.ToInt32(tempData["ItemType"]);
            gifinfo.ItemCount = Convert.ToInt32(tempData["ItemCount"]);
            // The reply key is "RegDate", but the value is stored in the ReqDate member of
            // MailUnitInfo.
            gifinfo.ReqDate = tempData["RegDate"].ToString();
            
            m_ListMailUnitInfoData.Add(gifinfo);
            tempData.Clear();
        }
        jsonData.Clear();
            
        _onReceiveDelegate(this);

        // After the callback, Count returns 0, so any gifts needed later must be kept from inside
        // the callback.
        m_ListMailUnitInfoData.Clear();
	}

    public int Count()
    {
    	return m_ListMailUnitInfoData.Count;
    }

    public MailUnitInfo GetMailUnitInfoData(int iIndex)
    {
        // An out-of-range index, including any index after the list is cleared, returns null.
        if (iIndex < 0 || iIndex >= m_ListMailUnitInfoData.Count) return null;
        return m_ListMailUnitInfoData[iIndex];
    }
}
