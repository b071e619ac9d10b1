/// <summary>
/// Runs the normal jump behavior as state Normal1, with control index 0.
/// </summary>
public class CharacterStateControlNormal1 : NewCharacterStateControlNormal
{
    public CharacterStateControlNormal1() : base(global::CharacterStateType.Normal1, global::CharacterControlType.normal, 0)
    {
    }
}
