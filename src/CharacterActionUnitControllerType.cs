/// <summary>
/// Indices into CharacterActionController's unit controllers.
/// </summary>
public static class CharacterActionUnitControllerType
{
    public const int Normal = 0;
}
