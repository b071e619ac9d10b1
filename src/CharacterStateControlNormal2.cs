/// <summary>
/// Runs the normal jump behavior as state Normal2, with control index 1.
/// </summary>
public class CharacterStateControlNormal2 : NewCharacterStateControlNormal
{
    public CharacterStateControlNormal2() : base(global::CharacterStateType.Normal2, global::CharacterControlType.normal, 1)
    {
    }
}
