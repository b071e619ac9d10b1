/// <summary>
/// Action unit kinds: none is 0, the rest are 1 to 3 in order.
/// </summary>
public enum CharacterActionUnitType
{
    none = 0,
    normal,
    pendular,
    fowardReturn,
}
