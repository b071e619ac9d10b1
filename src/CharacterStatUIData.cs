/*
 * Holds the string-map ids for one character stat and resolves them into display text on demand.
 * Each Get method looks up its id through DataManager.GetStringMapData and then turns literal
 * backslash-n pairs into real line breaks. Nothing is cached, so each call repeats the lookup.
 */
using UnityEngine;

public class CharacterStatUIData : SingleKeyData
{
    /// <summary>
    /// The stat type is the row key that GetKey returns.
    /// </summary>
    CharacterStatType _ID;
    int _CharacterStat_StringMapID;
    int _CharacterStatDetails_StringMapID;
    int _Unit_StringMapID;

    public CharacterStatUIData(CharacterStatType ID, int CharacterStat_StringMapID, int CharacterStatDetails_StringMapID, int Unit_StringMapID)
    {
        _ID = ID;
        _CharacterStat_StringMapID = CharacterStat_StringMapID;
        _CharacterStatDetails_StringMapID = CharacterStatDetails_StringMapID;
        _Unit_StringMapID = Unit_StringMapID;
    }

    public CharacterStatType ID { get { return _ID; } }
    public int CharacterStat_StringMapID { get { return _CharacterStat_StringMapID; } }
    public int CharacterStatDetails_StringMapID { get { return _CharacterStatDetails_StringMapID; } }
    public int Unit_StringMapID { get { return _Unit_StringMapID; } }

    public override object GetKey()
    {
        return _ID;
    }

    /// <summary>
    /// A cell holding Max\nSpeed as typed text comes back with a real newline between the two
    /// words.
    /// </summary>
    public string GetCharacterStat()
    {
        StringMapData item = DataManager.GetStringMapData(_CharacterStat_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }

    /// <summary>
    /// Same lookup and newline handling as GetCharacterStat, using the details id.
    /// </summary>
    public string GetCharacterStatDetails()
    {
        StringMapData item = DataManager.GetStringMapData(_CharacterStatDetails_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }

    /// <summary>
    /// Same lookup and newline handling, using the unit id.
    /// </summary>
    public string GetUnit()
    {
        StringMapData item = DataManager.GetStringMapData(_Unit_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }
}
