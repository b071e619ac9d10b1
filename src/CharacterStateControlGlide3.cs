/// <summary>
/// Runs the glide behavior as state Glide3, with control index 2.
/// </summary>
public class CharacterStateControlGlide3 : NewCharacterStateControlGlide
{
    public CharacterStateControlGlide3() : base(global::CharacterStateType.Glide3, global::CharacterControlType.glide, 2)
    {
    }
}
