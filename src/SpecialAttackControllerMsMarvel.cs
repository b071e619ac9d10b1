/*
 * Raises the character to _attackHeight over _moveDurationToAttackHeight and holds it there with
 * forces cleared. The hit and _effectName come _hitTime after the hold begins. At _duration after
 * the hold begins, the gravity from DataController is restored and End runs, and the end delegate
 * then receives true.
 */
using UnityEngine;

public class SpecialAttackControllerMsMarvel : ASpecialAttackController {
    [SerializeField]
    private float _attackHeight;
    [SerializeField]
    private float _moveDurationToAttackHeight;
    [SerializeField]
    private float _hitTime;
    [SerializeField]
    private float _duration;
    [SerializeField]
    private AProjectile _projectileAsset;
    [SerializeField]
    private string _effectName;

    protected override void OnRun() {
        float distance = _attackHeight - transform.position.y;
        // Example: y 2, _attackHeight 4 and T 0.5 give d 2, gravity -16 and addForce 8. The rise
        // is 8·0.5 - 8·0.25 = 2, with zero speed at T.
        float gravity = -2.0f * distance / (_moveDurationToAttackHeight * _moveDurationToAttackHeight);
        float addForce = (-1.0f * gravity * _moveDurationToAttackHeight);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);

        // Invoke finds the method by its name string, so Attack must keep this exact name.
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
