/// <summary>
/// Runs the normal jump behavior as state Normal3, with control index 2.
/// </summary>
public class CharacterStateControlNormal3 : NewCharacterStateControlNormal
{
    public CharacterStateControlNormal3() : base(global::CharacterStateType.Normal3, global::CharacterControlType.normal, 2)
    {
    }
}
