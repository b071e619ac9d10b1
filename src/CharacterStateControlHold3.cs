/// <summary>
/// Runs the hold behavior as state Hold3, with control index 2.
/// </summary>
public class CharacterStateControlHold3 : NewCharacterStateControlHold
{
    public CharacterStateControlHold3() : base(global::CharacterStateType.Hold3, global::CharacterControlType.hold, 2)
    {
    }
}
