/*
 * Takes the character out after a hit. It disables input, attack, action, special-attack, touch,
 * collision and condition handling, and also the time limit controller when there is one. It then
 * plays the tag-out animation and sound and launches a jump. Each update slides the character
 * along x until it reaches a line relative to the camera, and then disables the owner.
 */
using UnityEngine;

public class CharacterStateTagOutBeAttacked : ANewCharacterState
{
    public CharacterStateTagOutBeAttacked()
        : base(CharacterStateType.TagOutBeAttacked)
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
        // The sound map may be absent, so it is checked for null as in the time-out variant.
        if (null != characterSoundMapData)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("NormalTagout"));

        float height = Owner.DataController.TagOutJumpHeight;
        float duration = Owner.DataController.TagOutJumpDuration;
        // These values make the arc peak at the given height after the given time. Height 2 and
        // duration 0.5 give gravity -16 and a starting force of 8, and 8·0.5 − ½·16·0.25 = 2. The
        // duration must not be zero.
        float gravity = -2 * height / (duration * duration);
        float addForceInit = -1 * gravity * duration;
        Owner.MoveController.Init();
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForceInit);
    }

    protected override void OnUpdate()
    {
        // Example: with the camera at x 10 and TagOutEndX at -3, a character at x 8 has distance 1
        // and keeps moving. At x 7 or less it is disabled.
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
