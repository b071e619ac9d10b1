/*
 * A timer-only condition of type Magnetic with no side effects of its own; it flags itself ended
 * once the elapsed time reaches the duration.
 */
using UnityEngine;

public class ConditionMagnetic : ACondition
{
    //-----------------------------------------------------------//
    float _duration;
    float _elapsedTime;

    //-----------------------------------------------------------//
    public ConditionMagnetic(float duration)
		: base(ConditionType.Magnetic)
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

        if (_elapsedTime >= _duration)
        {
            _isEnded = true;
            return;
        }

        // Time is added after the check, so expiry is seen one update after the duration is
        // reached.
        _elapsedTime += Time.deltaTime;
    }

    //-----------------------------------------------------------//

}
