/// <summary>
/// Runs the hold behavior as state Hold1, with control index 0.
/// </summary>
public class CharacterStateControlHold3Falcon : NewCharacterStateControlHold
{
    public CharacterStateControlHold3Falcon() : base(global::CharacterStateType.Hold1, global::CharacterControlType.hold, 0)
    {
    }

}
