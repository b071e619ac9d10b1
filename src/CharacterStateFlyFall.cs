/*
 * Enters a plain fall by clearing any extra upward force and restoring the character's normal
 * gravity, then goes back to running as soon as a landing or continued-landing input arrives.
 */
using UnityEngine;

public class CharacterStateFlyFall : ANewCharacterState
{
    public CharacterStateFlyFall()
        : base(CharacterStateType.FlyFall)
    {

    }

    protected override void OnRun()
    {
        Owner.MoveController.SetAddForce(0);
        Owner.MoveController.SetForce(Owner.DataController.Gravity);
    }

    protected override void OnInputLand(object param)
    {
        ReplaceState(CharacterStateType.Run);
    }

    protected override void OnInputLandStay(object param)
    {
        ReplaceState(CharacterStateType.Run);
    }
}
