/*
 * Runs a staged aerial special attack: a jump to _startJumpHeight, a second rise to _jumpUpHeight,
 * a hover while the hit lands, then a descent that is watched every frame. OnRun, ReadyAttack and
 * Attack each schedule the next stage by method name with Invoke, so renaming a scheduled method
 * breaks the chain at run time, not at compile time. EndAttack arms _isLstPositonCheck, and
 * OnMyUpdate then pins the character to _jumpDownHeightMark, switches to Hold1 and calls End.
 */
using UnityEngine;

public class SpecialAttackControllerFalcon : ASpecialAttackController {
    [SerializeField]
    private float _startJumpHeight;
    [SerializeField]
    private float _jumpUpHeight;
    [SerializeField]
    private float _jumpDownHeight;
    [SerializeField]
    private float _jumpDownHeightMark;
    [SerializeField]
    private float _jumpDuration;
    [SerializeField]
    private float _hitTime;
    [SerializeField]
    private float _duration;
    [SerializeField]
    private string _effectName;
    [SerializeField]
    private string _effectName1;

    bool _isLstPositonCheck;
    float ComebackPosition;

    protected override void OnRun() {
        
        float distance = _startJumpHeight - transform.position.y;
        // These values make the rise end at the target with zero vertical speed. With acceleration
        // -2d/T² and starting speed 2d/T, the height gained after T is 2d - d = d. Example: y 1,
        // target 5 and T 0.5 give d 4, gravity -32 and addForce 16. T must be above zero.
        float gravity = -2.0f * distance / (_jumpDuration * _jumpDuration);
        float addForce = (-1.0f * gravity * _jumpDuration);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);

        Invoke("ReadyAttack", _jumpDuration);

        ComebackPosition = 0f;
    }

    private void ReadyAttack() {
        float distance = _jumpUpHeight - transform.position.y;
        float gravity = -2.0f * distance / (_jumpDuration * _jumpDuration);
        float addForce = (-1.0f * gravity * _jumpDuration);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);
        Invoke("Attack", _jumpDuration);

        Owner.EffectController.PlayEffect(_effectName1);
        Owner.AnimationController.PlayAnimationByName("Falcon_SattackMotion1", false);


    }

    private void Attack() {
        Owner.MoveController.SetForce(0);
        Owner.MoveController.SetAddForce(0);
        // _hitTime and _duration both count from this call, so the hit comes _hitTime after the
        // hover starts, whatever _duration is.
        Invoke("ShowProjectile", _hitTime);
        Invoke("EndAttack", _duration);
        Owner.AnimationController.PlayAnimationByName("Falcon_SattackMotion2", false);
        Owner.EffectController.PlayEffect(_effectName);
    }

    private void ShowProjectile() {
        Hit();
    }

    private void EndAttack() {
        float distance = _jumpDownHeight - transform.position.y;
        float gravity = -2.0f * distance / (_jumpDuration*_jumpDuration);
        float addForce = (-1.0f * gravity * _jumpDuration);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);
        Debug.Log("force : " + gravity + ", addForce : " + addForce);

        // Starting one unit above the current height makes the first OnMyUpdate pass record the
        // real height as the lowest point seen.
        ComebackPosition = transform.position.y + 1f;
        _isLstPositonCheck = true;

    }

    protected override void OnMyUpdate() {
        if (!_isLstPositonCheck)
            return;

        Debug.Log("_jumpDownHeight : " + _jumpDownHeight + ", Current Position : " + transform.position.y);
        // ComebackPosition tracks the lowest height since EndAttack, so the second test below
        // fires once the descent turns upward. Example: it is set to 7 at height 6; heights 5.8
        // and then 2.0 lower it to 2.0, and a next height of 2.05 ends the attack.
        if (ComebackPosition > transform.position.y)
        {
            ComebackPosition = transform.position.y;
        }

        // Whichever comes first, dropping below the mark or starting to rise again ends the
        // descent, and the height is then set exactly to the mark.
        if (_jumpDownHeightMark > transform.position.y || ComebackPosition < transform.position.y) {
            Vector3 lstPosition = Owner.MoveController.CharacterController.transform.position;

            Debug.Log("in ***** _jumpDownHeight : " + _jumpDownHeight + ", Current Position : " + transform.position.y);
            Owner.MoveController.SetForce(0f);
            Owner.MoveController.SetAddForce(0f);
            Owner.MoveController.SetCurrentSpeed();
            Owner.MoveController.CharacterController.transform.position = new Vector3(lstPosition.x, _jumpDownHeightMark, lstPosition.z);
            _isLstPositonCheck = false;

            Owner.StateController.ReplaceState(CharacterStateType.Hold1);
            Debug.Log("SpecialAttackControllerFalcon ReplaceState : haracterStateType.Hold1");

            End();
            
        }
    }

    

    protected override void CallEndFunction() {
        _onEndSpecialAttackDel(false);
        
    }
}
