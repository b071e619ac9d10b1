/*
 * Holds one mission parameter for a pair of CharacterType and MissionType.
 * DataManager.GetCharacterMissionData finds it by wrapping both values in a DoubleKey, whose parts
 * must match GetKey1 and GetKey2 in both type and value.
 */
using UnityEngine;

public class CharacterMissionData : DoubleKeyData
{
    private CharacterType _ID1;
    private MissionType _ID2;
    private float _MissionParam;

    public CharacterMissionData(CharacterType ID1, MissionType ID2, float MissionParam)
    {
        _ID1 = ID1;
        _ID2 = ID2;
        _MissionParam = MissionParam;
    }

    public CharacterType ID1
    {
        get
        {
            return _ID1;
        }
    }
    
    public MissionType ID2
    {
        get
        {
            return _ID2;
        }
    }
	
	public float MissionParam
	{
		get
		{
			return _MissionParam;
		}
	}
    
	public override object GetKey1()
    {
        return _ID1;
	}
	
	public override object GetKey2()
    {
        return _ID2;
    }
}
