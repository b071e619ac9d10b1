/*
 * Timed invincibility that also lets the owner attack through collisions. OnRun plays the
 * InvincibleWithColor color effect and switches the collision mode, and OnEnd reverts both. It
 * reports ConditionType.Invincible.
 */
using UnityEngine;

public class ConditionInvincibleWithAttack : ACondition
{
    //-----------------------------------------------------------//
    float _duration;
    float _elapsedTime;

    //-----------------------------------------------------------//
    public ConditionInvincibleWithAttack(float duration)
		: base(ConditionType.Invincible)
    {
        _duration = duration;
    }

    protected override void OnRun()
    {
        _elapsedTime = 0f;

        ColorEffectUnit colorEffectUnit = Owner.EffectController.GetColorEffectUnit("InvincibleWithColor");
        Owner.ColorController.PlayColorEffect(colorEffectUnit);

        Owner.CollisionController.SetInvincibleWithAttack();
    }

    protected override void OnMyUpdate()
    {
        if (_duration <= 0f) return; // 지속시간이 0이하면 실행 안함

        // Expiry only sets the flag, so the color and collision mode are restored when End runs,
        // not here.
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
        Owner.CollisionController.SetNormal();
    }

    //-----------------------------------------------------------//
}
