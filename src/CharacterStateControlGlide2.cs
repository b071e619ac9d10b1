/// <summary>
/// Runs the glide behavior as state Glide2, with control index 1.
/// </summary>
public class CharacterStateControlGlide2 : NewCharacterStateControlGlide
{
    public CharacterStateControlGlide2() : base(global::CharacterStateType.Glide2, global::CharacterControlType.glide, 1)
    {
    }
}
