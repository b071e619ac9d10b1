/*
 * Death after a hit that leaves no HP, or after a one-shot. The minion stops, plays "death" once
 * with collisions off and triggers the death effect. It then adds to the death count, logs the
 * death against the current character and spawns coins. When the animation completes, the minion
 * disables itself.
 */
using UnityEngine;

public class MinionBeAttackedDeathState : AMinionState
{
    public MinionBeAttackedDeathState() : base(MinionStateType.beAttackedDeath)
    {
    }

    protected override void OnRun()
    {
        Owner.MoveController.SetCurrSpeedX(0);

        Owner.AnimationController.PlayAnimation("death", false);
        Owner.AnimationController.AnimationCompleteDelegate = OnAnimationEnd;
        Owner.CollisionController.Disable();

        Play.Instance.EffectController.PlayEffect("Minion_Dead");

        Play.Instance.PlayInfo.MinionDeathCount++;

        Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
        Play.Instance.PlayInfo.LogMinionHeroDead(character.InfoController.CharacterType);

        Owner.ChangeToCoin();
    }

    private void OnAnimationEnd()
    {
        Owner.Disable();
    }
}
