/*
 * Death roll registered under the Death state type. It uses the same roll, death animation and
 * ended sequence as the standard death. It differs in a fixed gravity of -2000, a horizontal speed
 * rate of -1, and a body spin to +360 degrees.
 */
using UnityEngine;

public class NewCharacterStateDeathFalcon : ANewCharacterState
{
    public NewCharacterStateDeathFalcon()
        : base(CharacterStateType.Death)
    {
        
    }

    bool _isMove = true;

    protected override void OnRun()
    {
        _isMove = true;
        Owner.AnimationController.PlayAnimation("roll", true, false);
        Owner.MoveController.SetForce(-2000f);
        // The -1 speed rate stays in place through the roll and the settle tween.
        Owner.MoveController.SetSpeedXRate(-1);
        if (Owner.MoveController.CurrSpeed > 0)
            Owner.MoveController.SetAddForce(0);

        // Prop is given an absolute target, so the body ends at 360 degrees about z whatever angle
        // it starts at.
        Holoville.HOTween.HOTween.To(Owner.InfoController.Body, Play.Instance.PlayDataController.RollDuration, new Holoville.HOTween.TweenParms().
            Prop("localEulerAngles", new Vector3(0, 0, 360), false).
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
            // After the roll, each update moves x by minus SpeedX times frame time.
            Owner.MoveController.AdditionalMove(Vector3.right * Owner.MoveController.SpeedX * Time.deltaTime * -1);
        }
    }

    protected override void OnInputFallDeath(object param)
    {

    }

    protected override void OnInputLand(object param)
    {

    }
}
