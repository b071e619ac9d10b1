/// <summary>
/// Records a character type that is fixed at construction and a purchased flag. The flag starts
/// false unless the second constructor sets it, and it can change later.
/// </summary>
public class ShieldCharacterInfo : AInfo
{
	private CharacterType _characterType;
	private bool _isPurchased;
	
    public ShieldCharacterInfo(CharacterType characterType)
    {
        _characterType = characterType;
    }

	public ShieldCharacterInfo(CharacterType characterType, bool isPurchased) : this(characterType)
	{
		_isPurchased = isPurchased;
	}

	public CharacterType CharacterType
	{
		get { return _characterType; }
	}

	public bool IsPurchased
	{
		get { return _isPurchased; }
		set { _isPurchased = value; }
	}
}
