/// <summary>
/// Pairs a mission type with a cleared flag. Only IsCleared is settable, so MissionType stays at
/// its default.
/// </summary>
public class HeroCharacterMissionInfo : AInfo
{
    private MissionType _missionType;
    private bool _isCleared;
	
	public HeroCharacterMissionInfo()
	{
	}
	
	public MissionType MissionType
	{
		get { return _missionType; }
	}
	
	public bool IsCleared
	{
		get { return _isCleared; }
		set { _isCleared = value; }
	}
}
