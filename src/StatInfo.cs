/// <summary>
/// Pairs a stat type that is fixed at construction with a mutable level. The level starts at 0
/// unless the second constructor supplies one.
/// </summary>
public class StatInfo : AInfo
{
	private CharacterStatType _characterStatType;
	private int _level;
	
	public StatInfo(CharacterStatType characterStatType)
	{
		_characterStatType = characterStatType;
	}
	
	public StatInfo(CharacterStatType characterStatType, int level) : this(characterStatType)
	{
		_level = level;
	}
	
	public CharacterStatType CharacterStatType
	{
		get { return _characterStatType; }
	}

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }
}
