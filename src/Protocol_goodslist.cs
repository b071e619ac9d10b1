/*
 * Requests the goods list and builds a GoodsUnitInfo for each entry of the reply's "goods" array,
 * converting numeric fields with Convert.ToInt32 and casting the type code to GoodsType. ParseData
 * rebuilds the list, invokes the callback with this object, then clears the list, so
 * GetGoodsDataLength and GetGoodsData only return data during the callback.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Product packet list(상품 패킷 목록)
/// </summary>
public class Protocol_goodslist : AProtocol
{
    private List<GoodsUnitInfo> m_ListGoodsData = new List<GoodsUnitInfo>();

    public Protocol_goodslist(DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.goodslist, _networkManager.GetProtocolURL(ProtocolType.goodslist), onReceiveDelegate)
    {
    }

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        // The only request parameter is the fixed "bt" value; no wid or other user data is sent.
        data.Add("bt", "2" );
    }
    
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_ListGoodsData.Clear();
        List<object> jsonData = new List<object>();
        // Expects "goods" to be a list of string-keyed dictionaries; a missing key or different
        // shape throws before the callback.
        jsonData = (List<object>)data["goods"];
        for ( int i = 0; i < jsonData.Count; ++i )
        {
            Dictionary<string, object> tempData = new Dictionary<string, object>();
            tempData = (Dictionary<string, object>)jsonData[i];
            GoodsUnitInfo goodsInfo = new GoodsUnitInfo();
            goodsInfo.GoodsIndex = Convert.ToInt32(tempData["GoodsIndex"]);
            // Cast without a range check, so an unknown type code is kept as a raw GoodsType
            // value.
            goodsInfo.Type = (GoodsType)Convert.ToInt32(tempData["Type"]);
            goodsInfo.ItemIndex = Convert.ToInt32(tempData["ItemIndex"]);
            goodsInfo.Account = Convert.ToInt32(tempData["Account"]);
            goodsInfo.PriceCash = Convert.ToInt32(tempData["PriceCash"]);
            goodsInfo.PriceCoin = Convert.ToInt32(tempData["PriceCoin"]);
            goodsInfo.PriceOriginal = Convert.ToInt32(tempData["PriceOriginal"]);
            goodsInfo.Mark = Convert.ToInt32(tempData["Mark"]);
            // A null name in the reply makes ToString throw NullReferenceException, which aborts
            // the whole parse.
            goodsInfo.GoodsName = tempData["GoodsName"].ToString();
            
            m_ListGoodsData.Add(goodsInfo);
            tempData.Clear();
        }
        jsonData.Clear();
            
        _onReceiveDelegate(this);

        // The list is emptied after the callback, so the getters report 0 and return null
        // afterwards.
        m_ListGoodsData.Clear();
    }

    public int GetGoodsDataLength()
    {
        return m_ListGoodsData.Count;
    }

    public GoodsUnitInfo GetGoodsData(int iIndex)
    {
        // An out-of-range index returns null instead of throwing.
        if (iIndex < 0 || iIndex >= m_ListGoodsData.Count) return null;
        return m_ListGoodsData[iIndex];
    }
}
