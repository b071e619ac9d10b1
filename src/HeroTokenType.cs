/// <summary>
/// Two hero token kinds, doubleCoin (0) and trial (1).
/// </summary>
public enum HeroTokenType
{
    doubleCoin,
    trial,
}
