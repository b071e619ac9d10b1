/// <summary>
/// Runs the hold behavior as state Hold2, with control index 1.
/// </summary>
public class CharacterStateControlHold2 : NewCharacterStateControlHold
{
    public CharacterStateControlHold2() : base(global::CharacterStateType.Hold2, global::CharacterControlType.hold, 1)
    {
    }
}
