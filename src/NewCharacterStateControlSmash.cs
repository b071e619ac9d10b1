/*
 * Smash dive. Entry plays the smash effect, sets this control index's gravity, and plays the
 * falling animation and the special jump sound. Landing during an update returns to running.
 * Another control input moves on to the next control. Treading or ending the state stops the smash
 * effect.
 */
using UnityEngine;
using System;

public class NewCharacterStateControlSmash : ANewCharacterStateControl
{
    public NewCharacterStateControlSmash(CharacterStateType characterStateType, CharacterControlType characterControlType, Int32 controlIndex)
        : base(characterStateType, characterControlType, controlIndex)
    {

    }

    protected override void OnRun()
    {
        base.OnRun();

        Owner.EffectController.PlayEffect("Smash");
        // Gravity is read from the action controller for this control index, so each control slot
        // can fall at its own rate.
        Owner.MoveController.SetForce(Owner.CharacterActionController.GetGravity(ControlIndex));

        Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType(), false, false);

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        // A character type without sound data plays no jump sound.
        if (characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("SpecialJump"));
    }

    protected override void OnEnd()
    {
        base.OnEnd();

        Owner.EffectController.StopEffect("Smash");
    }

    protected override void OnInputControl(object param)
    {
        NextControl();
    }

    protected override void OnInputTread(object param)
    {
        base.OnInputTread(param);

        // The effect is stopped after the base tread handling runs.
        Owner.EffectController.StopEffect("Smash");
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (Owner.MoveController.IsLanded())
        {
            // The landing check runs after the base update, on every update.
            ReplaceState(CharacterStateType.Run);
        }
    }

    protected override void OnInputBeAttacked(object param)
    {
        // Attacks that pass a Minion are ignored during a smash. Any other parameter goes to the
        // base handling.
        if (param != null)
        {
            var minion = param as Minion;
    
    		if (minion != null)
            return;
		}

        base.OnInputBeAttacked(param);
    }
}
