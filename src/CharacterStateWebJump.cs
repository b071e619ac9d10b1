/*
 * Spider-web jump. Entry runs the base entry, plays the jump sound if the character has a sound
 * map, launches an arc from the web jump height and duration, and plays the rising animation and
 * web effect. A fall input switches to normal gravity and the falling animation while the state
 * stays the same.
 */
using UnityEngine;

public class CharacterStateWebJump : ANewCharacterState
{
    public CharacterStateWebJump()
        : base(CharacterStateType.WebJump)
    {
        
    }

    protected override void OnInputFall(object param)
    {
        Owner.MoveController.SetForce(Owner.DataController.Gravity);
        Owner.AnimationController.PlayAnimation("jumpdown1", false, false);
    }

    protected override void OnRun()
    {
        base.OnRun();

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("Jump"));

        Jump();
        Owner.AnimationController.PlayAnimation("jumpup1", false, false);

        Owner.EffectController.PlayEffect("SpiderwebJump");
    }

    void Jump()
    {
        float height = Owner.DataController.SpiderwebJumpHeight;
        float duration = Owner.DataController.SpiderwebJumpDuration;
        // Gravity −2h/d² and a starting force of 2h/d reach height h after d seconds. For example,
        // h 1 and d 0.5 give -8 and 4.
        float gravity = -2 * height / (duration * duration);
        float addForceInit = -1 * gravity * duration;
        Owner.MoveController.Init();
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForceInit);
    }
}
