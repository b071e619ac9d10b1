/*
 * Timed invincibility with a color effect. OnRun starts the InvincibleWithColor effect, the timer
 * sets the ended flag after the duration, and OnEnd stops the color; the collision mode is left
 * unchanged.
 */
using UnityEngine;

public class ConditionInvincibleWithColor : ACondition
{
    //-----------------------------------------------------------//
    float _duration;
    float _elapsedTime;

    //-----------------------------------------------------------//
    public ConditionInvincibleWithColor(float duration)
		: base(ConditionType.Invincible)
    {
        _duration = duration;
    }

    protected override void OnRun()
    {
        _elapsedTime = 0f;

        ColorEffectUnit colorEffectUnit = Owner.EffectController.GetColorEffectUnit("InvincibleWithColor");
        Owner.ColorController.PlayColorEffect(colorEffectUnit);
    }

    protected override void OnMyUpdate()
    {
        if (_duration <= 0f) return; // 지속시간이 0이하면 실행 안함

        // Setting the flag skips OnEnd, so the color keeps playing until End is called.
        if (_elapsedTime >= _duration)
        {
            _isEnded = true;
            return;
        }

        _elapsedTime += Time.deltaTime;
    }

    protected override void OnEnd()
    {
        Owner.ColorController.Stop();
    }

    //-----------------------------------------------------------//
}
