/// <summary>
/// Runs the smash behavior as state Smash3, with control index 2.
/// </summary>
public class CharacterStateControlSmash3 : NewCharacterStateControlSmash
{
    public CharacterStateControlSmash3() : base(global::CharacterStateType.Smash3, global::CharacterControlType.smash, 2)
    {
    }
}
