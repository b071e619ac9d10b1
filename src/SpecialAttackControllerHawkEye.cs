/*
 * Lifts the character to _attackHeight over _moveDurationToAttackHeight, then clears both forces
 * so it hangs there for the strike. Attack schedules ShowProjectile at _hitTime and EndAttack at
 * _duration, both counted from the start of the hover. EndAttack restores the gravity from
 * DataController and calls End, and CallEndFunction reports true.
 */
using UnityEngine;

public class SpecialAttackControllerHawkEye : ASpecialAttackController {
    [SerializeField]
    private float _attackHeight;
    [SerializeField]
    private float _moveDurationToAttackHeight;
    [SerializeField]
    private float _hitTime;
    [SerializeField]
    private float _duration;
    [SerializeField]
    private string _effectName;

    protected override void OnRun() {
        float distance = _attackHeight - transform.position.y;
        // This is the zero-speed arrival plan: gravity -2d/T² with starting speed 2d/T reaches the
        // target after T. If the character is already above the target, d is negative and it sinks
        // to it instead.
        float gravity = -2.0f * distance / (_moveDurationToAttackHeight * _moveDurationToAttackHeight);
        float addForce = (-1.0f * gravity * _moveDurationToAttackHeight);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);

        Invoke("Attack", _moveDurationToAttackHeight);
    }

    private void Attack() {
        Owner.MoveController.SetForce(0f);
        Owner.MoveController.SetAddForce(0f);
        Invoke("ShowProjectile", _hitTime);
        Invoke("EndAttack", _duration);

        Owner.AnimationController.PlayAnimationByName("sattackMotion1", false);
    }

    private void ShowProjectile() {
        Hit();
        Owner.EffectController.PlayEffect(_effectName);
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
