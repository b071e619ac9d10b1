/*
 * Falls under normal gravity with no added force. Both the landing and the continued-landing input
 * replace the state with Death, add Disabled after it and ask the play session to change to the
 * shield character.
 */
using UnityEngine;

public class CharacterStateFlyForceFall : ANewCharacterState
{
    public CharacterStateFlyForceFall()
        : base(CharacterStateType.FlyForceFall)
    {

    }

    protected override void OnRun()
    {
        Owner.MoveController.SetAddForce(0);
        Owner.MoveController.SetForce(Owner.DataController.Gravity);
    }

    protected override void OnInputLand(object param)
    {
        ReplaceState(CharacterStateType.Death);
        AddState(CharacterStateType.Disabled);
        Play.Instance.ChangeCharacterToShield();
    }

    protected override void OnInputLandStay(object param)
    {
        ReplaceState(CharacterStateType.Death);
        AddState(CharacterStateType.Disabled);
        Play.Instance.ChangeCharacterToShield();
    }
}
