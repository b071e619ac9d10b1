/// <summary>
/// Runs the pendular behavior as state Pendular2, with control index 1.
/// </summary>
public class CharacterStateControlPendular2 : NewCharacterStateControlPendular
{
    public CharacterStateControlPendular2() : base(global::CharacterStateType.Pendular2, global::CharacterControlType.pendular, 1)
    {
    }
}
