/// <summary>
/// Runs the smash behavior as state Smash2, with control index 1.
/// </summary>
public class CharacterStateControlSmash2 : NewCharacterStateControlSmash
{
    public CharacterStateControlSmash2() : base(global::CharacterStateType.Smash2, global::CharacterControlType.smash, 1)
    {
    }
}
