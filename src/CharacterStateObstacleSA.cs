/*
 * Runs the special attack and marks the obstacle special-attack gatcha as in use, plus the
 * obstacle-coin gatcha when the hero data says so. The end callback releases those gatcha types by
 * reading the same flag again. It then either plays the falling animation and waits for a landing
 * input, or returns to running at once.
 */
using UnityEngine;

public class CharacterStateObstacleSA : ANewCharacterState
{
    public CharacterStateObstacleSA()
        : base(CharacterStateType.ObstacleSA)
    {
        
    }

    protected override void OnRun()
    {
        Owner.SpecialAttackController.Run(OnEndSpecialAttack);
        Play.Instance.StartUseGatcha(GatchaType.ObstacleSA);
        if (Owner.DataController.PlayHeroData.GetGatchaObstacleCoin())
            Play.Instance.StartUseGatcha(GatchaType.ObstacleCoin);
    }

    void OnEndSpecialAttack(bool needLand)
    {
        Play.Instance.EndUseGatcha(GatchaType.ObstacleSA);
        if (Owner.DataController.PlayHeroData.GetGatchaObstacleCoin())
            Play.Instance.EndUseGatcha(GatchaType.ObstacleCoin);
        if (needLand)
        {
            Owner.AnimationController.PlayAnimation("jumpdown1", false, false);
        }
        else
        {
            ReplaceState(CharacterStateType.Run);
        }
    }

    protected override void OnInputLand(object param)
    {
        // Landing is ignored while the attack is still running, so the state only changes after
        // the attack ends.
        if (Owner.SpecialAttackController.IsAttacking)
            return;
        ReplaceState(CharacterStateType.Run);
    }

    protected override void OnInputLandStay(object param)
    {
        if (Owner.SpecialAttackController.IsAttacking)
            return;
        ReplaceState(CharacterStateType.Run);
    }
}
