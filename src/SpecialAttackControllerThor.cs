/*
 * Rises to _attackHeight over _moveDurationToAttackHeight while _animationName1 plays. On arrival
 * it clears the forces, plays the effect and switches to _animationName2. OnEndHit lands the hit
 * _hitDuration after arrival. EndAttack restores the gravity from DataController and ends at
 * _duration after arrival, and CallEndFunction passes true.
 */
using UnityEngine;

public class SpecialAttackControllerThor : ASpecialAttackController {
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
    private string _animationName1;
    [SerializeField]
    private string _animationName2;

    protected override void OnRun() {
        float distance = _attackHeight - transform.position.y;
        // This is the same zero-speed arrival plan: -2d/T² and 2d/T bring the character to
        // _attackHeight after T.
        float gravity = -2.0f * distance / (_moveDurationToAttackHeight * _moveDurationToAttackHeight);
        float addForce = (-1.0f * gravity * _moveDurationToAttackHeight);
        
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);

        Invoke("Attack", _moveDurationToAttackHeight);

        Owner.AnimationController.PlayAnimationByName(_animationName1, false);
    }

    private void Attack() {
        Owner.MoveController.SetForce(0f);
        Owner.MoveController.SetAddForce(0f);

        Owner.EffectController.PlayEffect(_effectName);


        // Both timers start at arrival, not one after the other.
        Invoke("OnEndHit", _hitDuration);
        Invoke("EndAttack", _duration);
        Owner.AnimationController.PlayAnimationByName(_animationName2, false);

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
