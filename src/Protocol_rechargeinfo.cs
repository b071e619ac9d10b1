/*
 * Requests the recharge product list for a PG value. On ErrorCode 0 it turns each "itemlist" entry
 * into a RechargeUnitInfo holding the product id, PG product code, name, recharge amount and game
 * balance. The list is filled, passed to the delegate, then cleared, so Count and
 * GetRechargeUnitData return items only during the callback. On a non-zero code the delegate sees
 * an empty list.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class Protocol_rechargeinfo : AProtocol
{
    private int m_iPG;
    private int m_iErrorCode = -1;
    private List<RechargeUnitInfo> m_ListRecahrgeInfoData = new List<RechargeUnitInfo>();
    //[요청]
    //. 요청자 WID

    public Protocol_rechargeinfo(int iPG, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.rechargeinfo, _networkManager.GetProtocolURL(ProtocolType.rechargeinfo), onReceiveDelegate)
    {
        m_iPG = iPG;
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }
    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("p", m_iPG);
        // "l" is always sent as "a", alongside the PG value under "p".
        data.Add("l", "a");
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        m_iErrorCode = Convert.ToInt32(pvErrorCode);
        // Cleared before the code check so a failed reply never exposes items from an earlier one.
        m_ListRecahrgeInfoData.Clear();
        if (m_iErrorCode == 0)
        {
            List<object> pList = new List<object>();
            pList = data["itemlist"] as List<object>;
            for (int i = 0; i < pList.Count; ++i)
            {
                Dictionary<string, object> pDic = new Dictionary<string, object>();
                pDic = pList[i] as Dictionary<string, object>;

                RechargeUnitInfo pRc = new RechargeUnitInfo();
                pRc.ProductId = Convert.ToInt32(pDic["ProductId"]);
                pRc.PGProductCode = pDic["PGProductCode"].ToString();
                pRc.Name = pDic["Name"].ToString();
                // Converted through decimal, which accepts both numeric and string values, then
                // narrowed to float; "4.99" becomes the float nearest to 4.99.
                pRc.RechargeAmount = (float)Convert.ToDecimal(pDic["RechargeAmount"]);
                pRc.GameBalance = Convert.ToInt32(pDic["GameBalance"]);
                m_ListRecahrgeInfoData.Add(pRc);
                pDic.Clear();
            }
            pList.Clear();
        }

        _onReceiveDelegate(this);
        m_ListRecahrgeInfoData.Clear();
    }

    #endregion

    public int Count()
    {
        return m_ListRecahrgeInfoData.Count;
    }

    public RechargeUnitInfo GetRechargeUnitData(int iIndex)
    {
        // Out-of-range indexes, and any index used once the callback has returned, give null.
        if (iIndex < 0 || iIndex >= m_ListRecahrgeInfoData.Count)
        {
            return null;
        }

        return m_ListRecahrgeInfoData[iIndex];
    }
}
