/*
 * A timer-only condition of type Invincible that flags itself ended after its duration; a duration
 * of zero or less keeps it active until End is called.
 */
using UnityEngine;

public class ConditionInvincible : ACondition
{
    //-----------------------------------------------------------//
    float _duration;
    float _elapsedTime;

    //-----------------------------------------------------------//
    public ConditionInvincible(float duration)
		: base(ConditionType.Invincible)
    {
        _duration = duration;
    }

    protected override void OnRun()
    {
        _elapsedTime = 0f;
    }

    protected override void OnMyUpdate()
    {
        if (_duration <= 0f) return; // 지속시간이 0이하면 실행 안함

        // Checked before adding, so a duration of 1 at 0.02 s per frame ends on the update after
        // the 50th.
        if (_elapsedTime >= _duration)
        {
            _isEnded = true;
            return;
        }

        _elapsedTime += Time.deltaTime;
    }

    //-----------------------------------------------------------//
}
