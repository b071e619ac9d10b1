/// <summary>
/// Six control kinds valued 0 to 5 in order; normal is the default.
/// </summary>
public enum CharacterControlType
{
    normal,
    smash,
    hold,
    glide,
    pendular,
    fowardReturn,
}
