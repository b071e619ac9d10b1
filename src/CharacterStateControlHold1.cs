/// <summary>
/// Runs the hold behavior as state Hold1, with control index 0.
/// </summary>
public class CharacterStateControlHold1 : NewCharacterStateControlHold
{
    public CharacterStateControlHold1() : base(global::CharacterStateType.Hold1, global::CharacterControlType.hold, 0)
    {
    }
}
