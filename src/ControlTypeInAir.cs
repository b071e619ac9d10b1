/// <summary>
/// In-air control kinds: none 0, normal 1, secondControl 2.
/// </summary>
public enum ControlTypeInAir
{
    none = 0,
    normal,
    secondControl,
}
