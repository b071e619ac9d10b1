/*
 * Death by falling: the minion stops, loses collisions and plays "fall" once, then disables itself
 * when the animation completes. Because no input hooks are overridden, later inputs do nothing.
 */
using UnityEngine;

public class MinionFallDeathState : AMinionState
{
    public MinionFallDeathState() : base(MinionStateType.fallDeath)
    {
    }

    protected override void OnRun()
    {
        Owner.MoveController.SetCurrSpeedX(0);

        Owner.AnimationController.PlayAnimation("fall", false);
        Owner.AnimationController.AnimationCompleteDelegate = OnAnimationEnd;
        Owner.CollisionController.Disable();
    }

    private void OnAnimationEnd()
    {
        Owner.Disable();
    }
}
