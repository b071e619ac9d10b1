/*
 * Runs a two-jump slam: a jump to _jumpHeight, a fall under _downGravity, and, on touching the
 * land layer, a second jump to _attackJumpHeight. The landing is found through collision messages
 * rather than a timer, and _isLandCheck links it to the second jump. After the second rise the
 * character hovers for _attackDuration, then normal gravity returns and End is called.
 */
using UnityEngine;

public class SpecialAttackControllerHulk : ASpecialAttackController {
    [SerializeField]
    private float _jumpHeight;
    [SerializeField]
    private float _jumpDuration;
    [SerializeField]
    private float _downGravity;
    [SerializeField]
    private float _attackJumpHeight;
    [SerializeField]
    private float _attackJumpDuration;
    [SerializeField]
    private float _attackDuration;

    [SerializeField]
    private string _effectName1;
    [SerializeField]
    private string _effectName2;

    private bool _isLandCheck;

    protected override void OnRun() {
        // The flag is set before the jump starts, so the first land contact after OnRun starts the
        // attack jump whenever it comes. Clearing the flag on that contact stops later contacts
        // from starting it again.
        _isLandCheck = true;
        float distance = _jumpHeight - transform.position.y;
        // Example of the arrival plan: y 0, _jumpHeight 3 and T 1 give d 3, gravity -6 and
        // addForce 6. The height reaches 6 - 3 = 3 with zero speed at T.
        float gravity = -2.0f * distance / (_jumpDuration * _jumpDuration);
        float addForce = (-1.0f * gravity * _jumpDuration);
            
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);
        Invoke("EndJump", _jumpDuration);

        Owner.AnimationController.PlayAnimationByName("Hulk_SattackMotion1", false);
    }

    private void EndJump() {
        Owner.MoveController.SetForce(_downGravity);
        Owner.AnimationController.PlayAnimationByName("Hulk_SattackMotion2", false);
    }

    private void JumpForAttack() {
        float distance = _attackJumpHeight - transform.position.y;
        float gravity = -2.0f * distance / (_attackJumpDuration * _attackJumpDuration);
        float addForce = (-1.0f * gravity * _attackJumpDuration);
        Owner.MoveController.SetForce(gravity);
        Owner.MoveController.SetAddForce(addForce);

        Owner.EffectController.PlayEffect(_effectName1);
        Owner.EffectController.PlayEffect(_effectName2);
        Invoke("Attack", _attackJumpDuration);
        // The hit lands at the moment of the second takeoff, not when the rise finishes.
        Hit();
    }

    private void Attack() {
        Owner.AnimationController.PlayAnimationByName("Hulk_SattackMotion3", false);
        Owner.MoveController.SetForce(0f);
        Owner.MoveController.SetAddForce(0f);
        Invoke("EndAttack", _attackDuration);
    }

    private void EndAttack() {
        float gravity = Owner.DataController.Gravity;
        Owner.MoveController.SetForce(gravity);

        End();
    }

    /// <summary>
    /// Unity sends this message when the CharacterController on this object hits a collider while
    /// moving. Only a hit on the layer named by Common.LayerNameLand counts.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (!_isLandCheck)
            return;
        if (LayerMask.NameToLayer(Common.LayerNameLand) == hit.gameObject.layer)
        {
            _isLandCheck = false;
            JumpForAttack();
        }
    }

    protected override void CallEndFunction() {
        _onEndSpecialAttackDel(true);
    }
}
