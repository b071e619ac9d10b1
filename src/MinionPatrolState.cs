/*
 * Patrol phase: plays "ready" once and hands control to the patrol controller, whose completion
 * callback moves the minion to Detect. Blocks, hits, falls and one-shots switch to their states. A
 * defense input plays "shield" and then "ready" again without touching the patrol controller.
 * OnEnd turns patrol off.
 */
using UnityEngine;

public class MinionPatrolState : AMinionState
{
    public MinionPatrolState() : base(MinionStateType.patrol)
    {
    }

    protected override void OnRun()
    {
        Owner.AnimationController.PlayAnimation("ready", false);
        // The controller decides when patrol ends; this state keeps no timer of its own.
        Owner.PatrolController.Run(OnEndPatrol);
    }

    private void OnEndPatrol()
    {
        ReplaceState(new MinionDetectState());
    }

    protected override void OnInputBlock()
    {
        ReplaceState(new MinionBlockDeathState());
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

    protected override void OnEnd()
    {
        Owner.PatrolController.DisablePatrol();
    }

    protected override void OnInputDefense()
    {
        Owner.AnimationController.PlayAnimation("shield", false);
        Owner.AnimationController.AnimationCompleteDelegate = OnEndDefense;
    }

    private void OnEndDefense()
    {
        Owner.AnimationController.PlayAnimation("ready", false);
    }
}
