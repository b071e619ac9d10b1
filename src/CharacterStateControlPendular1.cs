/// <summary>
/// Runs the pendular behavior as state Pendular1, with control index 0.
/// </summary>
public class CharacterStateControlPendular1 : NewCharacterStateControlPendular
{
    public CharacterStateControlPendular1() : base(global::CharacterStateType.Pendular1, global::CharacterControlType.pendular, 0)
    {
    }
}
