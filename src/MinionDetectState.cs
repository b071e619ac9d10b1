/*
 * Pause before charging. On entry it shows the tutorial for minion types 1 to 3, plays "detect"
 * once with the detect sound, and moves to Run when the animation ends. Blocks, hits, falls and
 * one-shots leave at once for their death or hit states. A defense input plays "shield" instead
 * and replaces the completion callback, so Run follows the shield. Leaving the state turns patrol
 * off.
 */
using UnityEngine;

public class MinionDetectState : AMinionState
{
    public MinionDetectState() : base(MinionStateType.detect)
    {
    }

    protected override void OnRun()
    {
        // Other minion types show no tutorial.
        switch (Owner.DataController.MinionType)
        {
            case MinionType.Minion1:
                MyUIInGameTutorial.ShowTutorial(TutorialType.MinionType1);
                break;
            case MinionType.Minion2:
                MyUIInGameTutorial.ShowTutorial(TutorialType.MinionType2);
                break;
            case MinionType.Minion3:
                MyUIInGameTutorial.ShowTutorial(TutorialType.MinionType3);
                break;
        }

        Owner.AnimationController.PlayAnimation("detect", false);
        // This is a plain assignment, so a later assignment in OnInputDefense overwrites it.
        Owner.AnimationController.AnimationCompleteDelegate = OnEndDetect;

        Play.Instance.EffectController.PlayEffect(Owner.DataController.DetectAudioName);
    }

    private void OnEndDetect()
    {
        ReplaceState(new MinionRunState());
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
        ReplaceState(new MinionRunState());
    }
}
