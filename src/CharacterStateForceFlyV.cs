/*
 * Forced flight that keeps the speed rate unchanged on entry and plays the fly animation with its
 * second flag set. It chases the spot relative to the camera container using the run-death speed
 * rate rather than the wasp wing rate. Entry adds invincibility and starts flying. Exit removes
 * invincibility, stops flying and the wing effect, and resets the horizontal speed rate. The
 * FlyMoveController casts need that controller type.
 */
using UnityEngine;

public class CharacterStateForceFlyV : ANewCharacterState
{
    public CharacterStateForceFlyV()
        : base(CharacterStateType.ForceFlyV)
    {

    }

    private bool _isFlying;

    protected override void OnRun()
    {
        _isFlying = true;
        Owner.ConditionController.AddCondition(new ConditionInvincible(-1));
        Owner.AnimationController.PlayAnimation("itemFly", true, false);
        Owner.EffectController.PlayEffect("WaspWingEffect");
        FlyMoveController move = (FlyMoveController)(Owner.MoveController);
        move.StartFly();
    }

    protected override void OnEnd()
    {
        
        Owner.MoveController.ResetSpeedXRate();
        Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
        FlyMoveController move = (FlyMoveController)(Owner.MoveController);
        move.StopFly();
        Owner.EffectController.StopEffect("WaspWingEffect");
        _isFlying = false;
    }

    protected override void OnUpdate()
    {
        Vector3 cameraToCharacter = Play.Instance.MainCameraContainerTransform.position + Play.Instance.PlayDataController.CharacterStartPos - Owner.transform.position;

        if (cameraToCharacter.x > 0)
        {
            // The step is the chase speed scaled by frame time and rate. Its x part is capped at
            // the remaining gap, so the character stops on the spot instead of passing it.
            Vector3 move = Play.Instance.PlayDataController.ChaseCameraSpeed * Time.deltaTime * Owner.DataController.RunDeathSpeedRate;
            if (move.x > cameraToCharacter.x)
                move.x = cameraToCharacter.x;
            Owner.MoveController.AdditionalMove(move);
        }
        else if (cameraToCharacter.x < 0)
        {
            Vector3 move = Play.Instance.PlayDataController.ChaseCameraSpeed * Time.deltaTime * Owner.DataController.RunDeathSpeedRate * -1;
            if (move.x < cameraToCharacter.x)
                move.x = cameraToCharacter.x;
            Owner.MoveController.AdditionalMove(move);
        }
    }
}
