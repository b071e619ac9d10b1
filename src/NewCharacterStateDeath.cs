/*
 * Death roll. Entry plays the roll animation under normal gravity, drops any upward force while
 * rising, spins the body a full turn over RollDuration, and plays the death sound. When that tween
 * ends, OnEndRoll plays the death animation, turns the animation object back to zero rotation, and
 * marks the state ended when that tween finishes.
 */
using UnityEngine;

public class NewCharacterStateDeath : ANewCharacterState
{
    public NewCharacterStateDeath()
        : base(CharacterStateType.Death)
    {
        
    }
    bool _isMove = true;

    protected override void OnRun()
    {
        _isMove = true;
        Owner.AnimationController.PlayAnimation("roll", true, false);
        Owner.MoveController.SetForce(Owner.DataController.Gravity);
        // Only a rising character, with positive speed, loses its upward push. A falling one keeps
        // its speed.
        if (Owner.MoveController.CurrSpeed > 0)
            Owner.MoveController.SetAddForce(0);

        Holoville.HOTween.HOTween.To(Owner.InfoController.Body, Play.Instance.PlayDataController.RollDuration, new Holoville.HOTween.TweenParms().
            Prop("localEulerAngles", new Vector3(0, 0, -360), false).
            OnComplete(OnEndRoll));

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("DieTagout"));
    }

    void OnEndRoll()
    {
        _isMove = false;

        Owner.AnimationController.PlayAnimation("death", true, false);

        Holoville.HOTween.HOTween.To(Owner.AnimationController.AnimationObject.transform, Play.Instance.PlayDataController.RollLandDuration, new Holoville.HOTween.TweenParms().
                Prop("localEulerAngles", new Vector3(0, 0, 0), false).
                OnComplete(SetEnded));
    }

    protected override void OnUpdate()
    {
        if (_isMove == false)
        {
            // After the roll, each update moves x by minus SpeedX times frame time. SpeedX 6 at a
            // frame time of 0.02 gives -0.12.
            Owner.MoveController.AdditionalMove(Vector3.right * Owner.MoveController.SpeedX * Time.deltaTime * -1);
        }
    }

    /// <summary>
    /// Fall-death and landing inputs are ignored, so they cannot cut into the roll.
    /// </summary>
    protected override void OnInputFallDeath(object param)
    {

    }

    protected override void OnInputLand(object param)
    {

    }
}
