/// <summary>
/// Cast from HeroCharacterInfo.PriceLevel, where 1 is the Gatcha1 branch.
/// </summary>
public enum GatchaDataType
{
    none = 0,
    Gatcha1 = 1,
    Gatcha2 = 2,
}
