/// <summary>
/// Runs the smash behavior as state Smash1, with control index 0.
/// </summary>
public class CharacterStateControlSmash1 : NewCharacterStateControlSmash
{
    public CharacterStateControlSmash1() : base(global::CharacterStateType.Smash1, global::CharacterControlType.smash, 0)
    {
    }
}
