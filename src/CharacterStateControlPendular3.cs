/// <summary>
/// Runs the pendular behavior as state Pendular3, with control index 2.
/// </summary>
public class CharacterStateControlPendular3 : NewCharacterStateControlPendular
{
    public CharacterStateControlPendular3() : base(global::CharacterStateType.Pendular3, global::CharacterControlType.pendular, 2)
    {
    }
}
