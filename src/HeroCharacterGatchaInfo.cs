/// <summary>
/// An empty AInfo subtype with no state or behavior of its own.
/// </summary>
public class HeroCharacterGatchaInfo : AInfo
{
	public HeroCharacterGatchaInfo()
	{
	}
}
