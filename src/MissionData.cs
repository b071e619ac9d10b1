/// <summary>
/// Holds a mission type and the string-map id of its text, keyed by the MissionType;
/// DailyMissionData also reads this id by matching enum names.
/// </summary>
public class MissionData : SingleKeyData
{
    MissionType _ID;
    int _Contents_StringMapID;

    public MissionData(MissionType ID, int Contents_StringMapID)
    {
        _ID = ID;
        _Contents_StringMapID = Contents_StringMapID;
    }

    public MissionType ID { get { return _ID; } }
    public int Contents_StringMapID { get { return _Contents_StringMapID; } }

    public override object GetKey()
    {
        return _ID;
    }

    /// <summary>
    /// Looks up the contents text and turns literal backslash-n pairs into real line breaks.
    /// </summary>
    public string GetContents()
    {
        StringMapData item = DataManager.GetStringMapData(_Contents_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }
}
