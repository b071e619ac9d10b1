/*
 * Game-over death. It rolls like the ordinary death but with a fixed 0.5-second spin and a
 * 0.2-second settle tween. When the roll ends, it sets the speed rate to zero to stop horizontal
 * movement and reports the death to Play.
 */
using UnityEngine;

public class NewCharacterStateDeathGameOver : ANewCharacterState
{
    public NewCharacterStateDeathGameOver()
        : base(CharacterStateType.DeathGameOver)
    {
        
    }

    protected override void OnRun()
    {
        Owner.AnimationController.PlayAnimation("roll", true, false);
        Owner.MoveController.SetForce(Owner.DataController.Gravity);
        if (Owner.MoveController.CurrSpeed > 0)
            Owner.MoveController.SetAddForce(0);

        Holoville.HOTween.HOTween.To(Owner.InfoController.Body, 0.5f, new Holoville.HOTween.TweenParms().
            Prop("localEulerAngles", new Vector3(0, 0, -360), false).
            OnComplete(OnEndRoll));

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        // The effect is skipped when the character type has no sound map entry.
        if (characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("DieTagout"));
    }

    void OnEndRoll()
    {
        Owner.MoveController.SetSpeedXRate(0);
        Owner.AnimationController.PlayAnimation("death", true, false);

        Holoville.HOTween.HOTween.To(Owner.AnimationController.AnimationObject.transform, 0.2f, new Holoville.HOTween.TweenParms().
                Prop("localEulerAngles", new Vector3(0, 0, 0), false).
                OnComplete(SetEnded));

        // DieCharacter is called as soon as the settle tween starts, so it runs before SetEnded.
        Play.Instance.DieCharacter();
    }
}
