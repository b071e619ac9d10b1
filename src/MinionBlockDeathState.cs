/*
 * Death by block: the minion stops, loses collisions and plays "dizzy" once, then disables itself
 * when the animation completes. Because no input hooks are overridden, later inputs do nothing.
 */
using UnityEngine;

public class MinionBlockDeathState : AMinionState
{
    public MinionBlockDeathState() : base(MinionStateType.blockDeath)
    {
    }

    protected override void OnRun()
    {
        Owner.MoveController.SetCurrSpeedX(0);

        Owner.AnimationController.PlayAnimation("dizzy", false);
        Owner.AnimationController.AnimationCompleteDelegate = OnAnimationEnd;
        Owner.CollisionController.Disable();
    }

    private void OnAnimationEnd()
    {
        Owner.Disable();
    }
}
