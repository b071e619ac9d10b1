/*
 * Counts down a fixed delay after the state starts, then calls the owner's Disable on each update
 * once the delay has run out. All six input handlers are empty overrides, so attack, fall-death,
 * tag-out time-out, control and landing inputs do nothing while it waits.
 */
using UnityEngine;

public class CharacterStateDisabled : ANewCharacterState
{
    public CharacterStateDisabled()
        : base(CharacterStateType.Disabled)
    {

    }

    private float _currRemainTime;

    protected override void OnRun()
    {
        // A delay of 0.3 seconds is about 18 updates at 60 frames per second.
        _currRemainTime = 0.3f;
    }

    protected override void OnUpdate()
    {
        _currRemainTime -= Time.deltaTime;

        if (_currRemainTime <= 0)
        {
            Owner.Disable();
        }
    }

    protected override void OnInputBeAttacked(object param)
    {

    }

    protected override void OnInputFallDeath(object param)
    {

    }

    protected override void OnInputTagOutTimeOut(object param)
    {

    }

    protected override void OnInputControl(object param)
    {

    }

    protected override void OnInputAttack(object param)
    {

    }

    protected override void OnInputLand(object param)
    {

    }
}
