/*
 * Pushback after a survived hit. The minion moves at KnockbackRange / KnockbackDuration for that
 * duration with "knockback" looping, then returns to Run. Hits, falls and one-shots still apply,
 * while block and defense inputs are ignored.
 */
using UnityEngine;

public class MinionKnockbackState : AMinionState
{
    private float _elapsedTime;

    public MinionKnockbackState() : base(MinionStateType.knockback)
    {
    }

    protected override void OnRun()
    {
        // E.g. range 2 over duration 0.5 gives speed 4.
        float speed = Owner.DataController.KnockbackRange / Owner.DataController.KnockbackDuration;
        Owner.MoveController.SetCurrSpeedX(speed);

        Owner.AnimationController.PlayAnimation("knockback", true);

        _elapsedTime = 0;
    }

    protected override void OnUpdate()
    {
        // Time is checked before it is added; e.g. duration 0.5 at 0.25 s frames switches on the
        // third update.
        if (_elapsedTime >= Owner.DataController.KnockbackDuration)
        {
            ReplaceState(new MinionRunState());
            return;
        }

        _elapsedTime += Time.deltaTime;
    }

    protected override void OnInputBeAttacked()
    {
        ReplaceState(new MinionBeAttackedState());
    }

    protected override void OnInputFallDeath()
    {
        ReplaceState(new MinionFallDeathState());
    }

    protected override void OnInputOneShotDeath()
    {
        ReplaceState(new MinionBeAttackedDeathState());
    }
}
