/*
 * Holds an item's type, price, one float parameter and two string-map ids, keyed by the ItemType.
 * GetName and GetTooltip resolve the ids into display text through DataManager.GetStringMapData
 * and turn literal backslash-n pairs into line breaks. Values are set once in the constructor and
 * only read afterwards.
 */
using UnityEngine;

public class ItemData : SingleKeyData
{
    ItemType _ID;
    int _Name_StringMapID;
    /// <summary>
    /// A single float is kept for every item type, whatever the type uses it for.
    /// </summary>
    float _Parameter;
    int _Tooltip_StringMapID;
    int _Price;

    /// <summary>
    /// Two int ids sit on either side of the float, so Name and Tooltip ids must not be swapped in
    /// the call.
    /// </summary>
    public ItemData(ItemType ID, int Name_StringMapID, float Parameter, int Tooltip_StringMapID, int Price)
    {
        _ID = ID;
        _Name_StringMapID = Name_StringMapID;
        _Parameter = Parameter;
        _Tooltip_StringMapID = Tooltip_StringMapID;
        _Price = Price;
    }

    public ItemType ID { get { return _ID; } }
    public int Name_StringMapID { get { return _Name_StringMapID; } }
    public float Parameter { get { return _Parameter; } }
    public int Tooltip_StringMapID { get { return _Tooltip_StringMapID; } }
    public int Price { get { return _Price; } }

    public override object GetKey()
    {
        return _ID;
    }

    /// <summary>
    /// For example, a name typed as Iron\nShield is returned as two lines.
    /// </summary>
    public string GetName()
    {
        StringMapData item = DataManager.GetStringMapData(_Name_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }

    /// <summary>
    /// Uses the tooltip id and the same newline handling as GetName.
    /// </summary>
    public string GetTooltip()
    {
        StringMapData item = DataManager.GetStringMapData(_Tooltip_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }
}
