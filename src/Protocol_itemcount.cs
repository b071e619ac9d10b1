/*
 * Asks the server for the item counts of a wid and maps the five ItemNCount reply fields onto
 * ItemType keys, Item1 to WaspWing through Item5 to HeroSpirit. The dictionary is filled, handed
 * to the receive delegate, then cleared. GetItemCount, GetItemTypeDataLength and
 * GetItemTypeDicEnumerator therefore see the counts only during the callback.
 */
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using System;

// itemcount request
public class Protocol_itemcount : AProtocol
{
    private int m_iWid;
    private int m_iErrorCode = -1;
    private Dictionary<ItemType, int> m_DicItemType = new Dictionary<ItemType, int>();

    //[요청]
    //. 요청자 WID

    public Protocol_itemcount(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.itemcount, _networkManager.GetProtocolURL(ProtocolType.itemcount ), onReceiveDelegate)
    {
        m_iWid = iWid;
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
        data.Add("wid", m_iWid);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // Cleared first so entries from an earlier reply never mix with this one.
        m_DicItemType.Clear();

        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        m_iErrorCode = Convert.ToInt32(pvErrorCode);

        // Item1
        pvErrorCode = data["Item1Count"];
        m_DicItemType[ItemType.WaspWing] = Convert.ToInt32(pvErrorCode);

        // Item2
        pvErrorCode = data["Item2Count"];
        m_DicItemType[ItemType.CaptainShield] = Convert.ToInt32(pvErrorCode);

        //Item3
        pvErrorCode = data["Item3Count"];
        m_DicItemType[ItemType.BlessMarvel] = Convert.ToInt32(pvErrorCode);

        //Item4
        pvErrorCode = data["Item4Count"];
        m_DicItemType[ItemType.MjolnirProtection] = Convert.ToInt32(pvErrorCode);

        //Item5
        pvErrorCode = data["Item5Count"];
        m_DicItemType[ItemType.HeroSpirit] = Convert.ToInt32(pvErrorCode);

        Debug.Log("Recv ItemCount");
        _onReceiveDelegate(this);
        m_DicItemType.Clear();
    }

    #endregion

    public int GetItemTypeDataLength()
    {
        return m_DicItemType.Count;
    }

    /// <summary>
    /// A missing type reports 0, which is also what every type returns once the dictionary has been
    /// cleared after the callback.
    /// </summary>
    public int GetItemCount(ItemType type)
    {
        if (m_DicItemType.ContainsKey(type))
            return m_DicItemType[type];
        
        return 0;
    }

    /// <summary>
    /// Yields KeyValuePair&lt;ItemType, int&gt; entries; iteration must finish inside the callback,
    /// because the clear afterwards changes the dictionary.
    /// </summary>
    public IEnumerator GetItemTypeDicEnumerator()
    {
        return m_DicItemType.GetEnumerator();
    }
}
