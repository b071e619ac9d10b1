/*
 * Forced flight. Entry doubles the horizontal speed rate, adds an invincibility condition with
 * duration -1, plays the fly animation and wing effect, and starts flying. Each update pulls the
 * character along x toward a spot fixed relative to the camera container. Exit undoes each entry
 * step. The move controller must be a FlyMoveController, or the casts in entry and exit throw.
 */
using UnityEngine;

public class CharacterStateForceFly : ANewCharacterState
{
    public CharacterStateForceFly()
        : base(CharacterStateType.ForceFly)
    {
        
    }

    private bool _isFlying;

    protected override void OnRun()
    {
        _isFlying = true;
        Owner.MoveController.SetSpeedXRate(2f);
        Owner.ConditionController.AddCondition(new ConditionInvincible(-1));
        Owner.AnimationController.PlayAnimation("itemFly", false, false);
        Owner.EffectController.PlayEffect("WaspWingEffect");
        FlyMoveController move = (FlyMoveController)(Owner.MoveController);
        move.StartFly();
    }

    protected override void OnEnd()
    {
        Owner.MoveController.ResetSpeedXRate();
        Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
        FlyMoveController move = (FlyMoveController)(Owner.MoveController);
        Debug.Log("WaspWingEffect stop");
        move.StopFly();
        Owner.EffectController.StopEffect("WaspWingEffect");
        _isFlying = false;
    }

    protected override void OnUpdate()
    {
        // The target is the camera container position plus the configured start offset. A positive
        // x means the character is behind the target, and a negative x means it is ahead.
        Vector3 cameraToCharacter = Play.Instance.MainCameraContainerTransform.position + Play.Instance.PlayDataController.CharacterStartPos - Owner.transform.position;

        if (cameraToCharacter.x > 0)
        {
            Vector3 move = Play.Instance.PlayDataController.ChaseCameraSpeed * Time.deltaTime * Owner.DataController.WaspWingSpeedRate;
            // Only x is capped, so the step never overshoots. For example, a gap of 0.05, chase
            // speed x of 10, frame time 0.016 and rate 1 give 0.16, which is cut to 0.05.
            if (move.x > cameraToCharacter.x)
                move.x = cameraToCharacter.x;
            Owner.MoveController.AdditionalMove(move);
        }
        else if (cameraToCharacter.x < 0)
        {
            Vector3 move = Play.Instance.PlayDataController.ChaseCameraSpeed * Time.deltaTime * Owner.DataController.WaspWingSpeedRate * -1;
            if (move.x < cameraToCharacter.x)
                move.x = cameraToCharacter.x;
            Owner.MoveController.AdditionalMove(move);
        }
    }
}
