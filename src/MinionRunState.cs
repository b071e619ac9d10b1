/*
 * Charging state: sets the run speed and plays "rush" once, while blocks, hits, falls and
 * one-shots switch to their states. A defense input plays "shield" and then goes back to "rush".
 * The run speed stays set, since the state itself never changes.
 */
using UnityEngine;

public class MinionRunState : AMinionState
{
    public MinionRunState() : base(MinionStateType.run)
    {
    }

    protected override void OnRun()
    {
        Owner.MoveController.SetCurrSpeedX(Owner.DataController.RunSpeed);
        Owner.AnimationController.PlayAnimation("rush", false);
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

    protected override void OnInputDefense()
    {
        Owner.AnimationController.PlayAnimation("shield", false);
        Owner.AnimationController.AnimationCompleteDelegate = OnEndDefense;
    }

    private void OnEndDefense()
    {
        Owner.AnimationController.PlayAnimation("rush", false);
    }
}
