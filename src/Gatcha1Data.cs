/*
 * Holds one gatcha table row: a type key, a column rate, five value and row-rate pairs, three
 * string-map ids and an item use type. GetValue lets callers read the five values by a one-based
 * position, and the three Get methods resolve string-map ids into display text through
 * DataManager.GetStringMapData. All data is set once in the constructor and only read afterwards.
 */
using UnityEngine;

/// <summary>
/// GetKey returns the GatchaType, so rows are looked up by type.
/// </summary>
public class Gatcha1Data : SingleKeyData
{
    GatchaType _ID;
    /// <summary>
    /// Only one column rate is stored, next to five row rates, one for each value.
    /// </summary>
    float _GatchaColumnRate1;
    /// <summary>
    /// Value1 to Value5 are paired by number with GatchaRowRate1 to GatchaRowRate5.
    /// </summary>
    float _Value1;
    float _GatchaRowRate1;
    float _Value2;
    float _GatchaRowRate2;
    float _Value3;
    float _GatchaRowRate3;
    float _Value4;
    float _GatchaRowRate4;
    float _Value5;
    float _GatchaRowRate5;
    /// <summary>
    /// These three ints are string-map ids, not display text; the Get methods below turn them into
    /// text.
    /// </summary>
    int _Gatcha_StringMapID;
    int _GatchaName_StringMapID;
    int _Gatcha_Grade_StringMapID;
    ItemUseType _itemUseType;

    /// <summary>
    /// Constructor parameters alternate value and row rate after the column rate, so a misordered
    /// call silently swaps values and rates of the same type.
    /// </summary>
    public Gatcha1Data(GatchaType ID, float GatchaColumnRate1, float Value1, float GatchaRowRate1, float Value2, float GatchaRowRate2, float Value3, float GatchaRowRate3, float Value4, float GatchaRowRate4, float Value5, float GatchaRowRate5, int Gatcha_StringMapID, int GatchaName_StringMapID, int Gatcha_Grade_StringMapID, ItemUseType itemUseType)
    {
        _ID = ID;
        _GatchaColumnRate1 = GatchaColumnRate1;
        _Value1 = Value1;
        _GatchaRowRate1 = GatchaRowRate1;
        _Value2 = Value2;
        _GatchaRowRate2 = GatchaRowRate2;
        _Value3 = Value3;
        _GatchaRowRate3 = GatchaRowRate3;
        _Value4 = Value4;
        _GatchaRowRate4 = GatchaRowRate4;
        _Value5 = Value5;
        _GatchaRowRate5 = GatchaRowRate5;
        _Gatcha_StringMapID = Gatcha_StringMapID;
        _GatchaName_StringMapID = GatchaName_StringMapID;
        _Gatcha_Grade_StringMapID = Gatcha_Grade_StringMapID;
        _itemUseType = itemUseType;
    }

    /// <summary>
    /// Read-only getters; there are no setters, so values are fixed once the row is built.
    /// </summary>
    public GatchaType ID { get { return _ID; } }
    public float GatchaColumnRate1 { get { return _GatchaColumnRate1; } }
    public float Value1 { get { return _Value1; } }
    public float GatchaRowRate1 { get { return _GatchaRowRate1; } }
    public float Value2 { get { return _Value2; } }
    public float GatchaRowRate2 { get { return _GatchaRowRate2; } }
    public float Value3 { get { return _Value3; } }
    public float GatchaRowRate3 { get { return _GatchaRowRate3; } }
    public float Value4 { get { return _Value4; } }
    public float GatchaRowRate4 { get { return _GatchaRowRate4; } }
    public float Value5 { get { return _Value5; } }
    public float GatchaRowRate5 { get { return _GatchaRowRate5; } }
    public int Gatcha_StringMapID { get { return _Gatcha_StringMapID; } }
    public int GatchaName_StringMapID { get { return _GatchaName_StringMapID; } }
    public int Gatcha_Grade_StringMapID { get { return _Gatcha_Grade_StringMapID; } }
    public ItemUseType ItemUseType { get { return _itemUseType; } }

    public override object GetKey()
    {
        return _ID;
    }

    /// <summary>
    /// The index is one-based: GetValue(3) returns _Value3, while 0, 6 or any other number falls
    /// through the switch and returns 0f without an error.
    /// </summary>
    public float GetValue(int index)
    {
        float value = 0f;
        switch(index)
        {
            case 1:
                value = _Value1;
                break;
            case 2:
                value = _Value2;
                break;
            case 3:
                value = _Value3;
                break;
            case 4:
                value = _Value4;
                break;
            case 5:
                value = _Value5;
                break;
        }

        return value;
    }

    /// <summary>
    /// Each of these lookups turns literal backslash-n pairs in the stored text into real line
    /// breaks.
    /// </summary>
    public string GetGatcha()
    {
        StringMapData item = DataManager.GetStringMapData(_Gatcha_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }

    public string GetGatchaName()
    {
        StringMapData item = DataManager.GetStringMapData(_GatchaName_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }

    /// <summary>
    /// Resolves the grade id, not the gatcha name.
    /// </summary>
    public string GetGatchaGradeUnitStringMap()
    {
        StringMapData item = DataManager.GetStringMapData(_Gatcha_Grade_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }
}
