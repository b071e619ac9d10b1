/*
 * Runs the tag-out sequence for a time-out. It turns off every character controller, including the
 * time limit controller when there is one, plays the tag-out animation and sound, and jumps. It
 * then moves the character along x until it reaches a line relative to the camera, where the owner
 * is disabled.
 */
using UnityEngine;

public class CharacterStateTagOutTimeOut : ANewCharacterState
{
    public CharacterStateTagOutTimeOut()
        : base(CharacterStateType.TagOutTimeOut)
    {

    }

    protected override void OnRun()
    {
        Owner.InputController.Disable();
        Owner.AttackController.Disable();
        Owner.CharacterActionController.Disable();
        Owner.SpecialAttackController.Disable();
        Owner.TouchController.Disable();
        if (null != Owner.TimeLimitController)
            Owner.TimeLimitController.Disable();
        Owner.CollisionController.Disable();
        Owner.ConditionController.Disable();

        Owner.AnimationController.PlayAnimation("tagout", false, false);

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if(characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("NormalTagout"));

        float height = Owner.DataController.TagOutJumpHeight;
        float duration = Owner.DataController.TagOutJumpDuration;
        float gravity = -2 * height / (duration * duration);
        // Init clears the move controller before the new gravity and launch force are set. Height
        // 3 and duration 1 give gravity -6 and a starting force of 6, which peak at height 3 after
        // one second.
        float addForceInit = -1 * gravity * duration;
        Owner.MoveController.Init();
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForceInit);
    }

    protected override void OnUpdate()
    {
        // While the character is right of camera x plus TagOutEndX, it moves TagOutSpeedX units
        // per second along x. At or past that line, Disable is called on each update.
        float distance = Owner.transform.position.x - (Play.Instance.MainCameraContainerTransform.position.x + Owner.DataController.TagOutEndX);
        if (distance > 0)
        {
            Owner.MoveController.AdditionalMove(new Vector3(Owner.DataController.TagOutSpeedX * Time.deltaTime, 0, 0));
        }
        else
        {
            Owner.Disable();
        }
    }
}
