/*
 * Holds a daily mission's type, parameter and daily count, keyed by the DailyMissionType. Its text
 * is not stored here: GetContents finds the MissionType whose enum name matches this type's name
 * and borrows that mission's contents string id. The enum names of the two types must therefore
 * line up for the text to resolve.
 */
using UnityEngine;

public class DailyMissionData : SingleKeyData
{
    DailyMissionType _ID2;
    int _MissionParam;
    int _DailyCount;

    public DailyMissionData(DailyMissionType ID2, int MissionParam, int DailyCount)
    {
        _ID2 = ID2;
        _MissionParam = MissionParam;
        _DailyCount = DailyCount;
    }

    public DailyMissionType ID2 { get { return _ID2; } }
    public int MissionParam { get { return _MissionParam; } }
    public int DailyCount { get { return _DailyCount; } }

    public override object GetKey()
    {
        return _ID2;
    }

    public string GetContents()
    {
        // Stays 0 when no MissionType name matches, so string-map id 0 is looked up then.
        int Contents_StringMapID = 0;
        // Only the first 22 MissionType values are compared; for example, if _ID2's name equals
        // the name of MissionType 5, MissionData for 5 supplies the id.
        for (int i = 0; i < 22; ++i)
        {
            if (string.Equals(((MissionType)i).ToString(), _ID2.ToString()))
            {
                MissionData data = DataManager.GetMissionData((MissionType)i);
                Contents_StringMapID = data.Contents_StringMapID;
                break;
            }
        }


        StringMapData item = DataManager.GetStringMapData(Contents_StringMapID);
        return item.Data.Replace("\\n", "\n");
    }
}
