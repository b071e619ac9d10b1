/*
 * Rises to _attackHeight over _moveDurationToAttackHeight while _animationName plays from the
 * start of the move. On arrival it clears the forces and plays the effect at once. OnEndHit lands
 * the hit _hitDuration later, and at _duration after arrival EndAttack restores the gravity from
 * DataController and ends; the end delegate receives true.
 */
using UnityEngine;

public class SpecialAttackControllerRedHulk : ASpecialAttackController {
    [SerializeField]
    private float _attackHeight;
    [SerializeField]
    private float _moveDurationToAttackHeight;
    [SerializeField]
    private float _duration;
    [SerializeField]
    private string _effectName;
    [SerializeField]
    private float _hitDuration;
    [SerializeField]
    private string _animationName;

    protected override void OnRun() {
        float distance = _attackHeight - transform.position.y;
        // The acceleration -2d/T² together with the starting speed 2d/T below makes the rise of d
        // finish with zero vertical speed after T.
        float gravity = -2.0f * distance / (_moveDurationToAttackHeight * _moveDurationToAttackHeight);
            
        float addForce = (-1.0f * gravity * _moveDurationToAttackHeight);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);

        Invoke("Attack", _moveDurationToAttackHeight);

        Owner.AnimationController.PlayAnimationByName(_animationName, false);
    }

    private void Attack() {
        Owner.MoveController.SetForce(0f);
        Owner.MoveController.SetAddForce(0f);

        Owner.EffectController.PlayEffect(_effectName);


        // Both delays count from arrival, so the hit comes before the end only when _hitDuration
        // is below _duration.
        Invoke("OnEndHit", _hitDuration);
        Invoke("EndAttack", _duration);
    }

    private void OnEndHit() {
        Hit();
    }

    private void EndAttack() {

        float gravity = Owner.DataController.Gravity;
        Owner.MoveController.SetForce(gravity);
        End();
    }

    protected override void CallEndFunction() {
        _onEndSpecialAttackDel(true);
    }
}
