/*
 * Gates attacks behind a busy flag and a cooldown. RunAttack or RunJumpAttack starts an attack
 * only when none is running and the cooldown has run out, and the subclass carries it out through
 * OnRunAttack or OnRunJumpAttack. End, called by the subclass, and Stop, called from outside, both
 * clear the flag and load the cooldown for the kind of attack that ran; only End also fires the
 * caller's callback. OnMyUpdate then counts the cooldown down on each enabled frame.
 */
using UnityEngine;

public abstract class AAttackController : AController
{
    //-----------------------------------------------------------//
    [SerializeField]
    float _attackCoolTime;
    [SerializeField]
    float _jumpAttackCoolTime;

    //-----------------------------------------------------------//
    float _currCoolTime = 0f;
    bool _isAttacking = false;

    DefaultDelegate _onEndAttackDel;

    /// <summary>
    /// Records which kind of attack is running, so End and Stop load the matching cooldown.
    /// </summary>
    bool _isJumpAttack = false;

    //-----------------------------------------------------------//
    //-----------------------------------------------------------//
    public float AttackCoolTime { get { return _attackCoolTime; } }
    public float JumpAttackCoolTime { get { return _jumpAttackCoolTime; } }
    public float CurrCoolTime { get { return _currCoolTime; } }
    public bool IsAttacking { get { return _isAttacking; } }

	//-----------------------------------------------------------//

	protected AAttackController()
    {

    }

    public void RunAttack(DefaultDelegate onEndAttackDel = null)
    {
        if (_isAttacking) return;
        // The attack is ready once the countdown reaches zero or goes slightly negative from the
        // last frame's subtraction.
        if (0f < _currCoolTime) return;

        _isAttacking = true;
        _onEndAttackDel = onEndAttackDel;
        _isJumpAttack = false;

        OnRunAttack();
    }

    public void RunJumpAttack(DefaultDelegate onEndAttackDel = null)
    {
        if (_isAttacking) return;
        if (0f < _currCoolTime) return;

        _isAttacking = true;
        _onEndAttackDel = onEndAttackDel;
        _isJumpAttack = true;

        OnRunJumpAttack();
    }



    /// <summary>
    /// Unlike End, this does not invoke the stored callback, and it loads a cooldown even when no
    /// attack was running.
    /// </summary>
    public void Stop()
    {
        _isAttacking = false;

        if (_isJumpAttack)
        {
            _currCoolTime = _jumpAttackCoolTime;
        }
        else
        {
            _currCoolTime = _attackCoolTime;
        }

        OnStop();
    }

    protected virtual void OnStop()
    {
    }

    protected void End()
    {
        _isAttacking = false;

        if (_isJumpAttack)
        {
            _currCoolTime = _jumpAttackCoolTime;
        }
        else
        {
            _currCoolTime = _attackCoolTime;
        }

        if (null != _onEndAttackDel)
        {
            _onEndAttackDel();
        }
    }

    /// <summary>
    /// Runs only while the controller is enabled, through AController.MyUpdate. Example: a cooldown
    /// of 0.5 at a steady 0.02 s per frame reaches 0 after 25 frames.
    /// </summary>
    protected override void OnMyUpdate()
    {
        if (0f < _currCoolTime)
        {
            _currCoolTime -= Time.deltaTime;
        }
    }

    //-----------------------------------------------------------//
    protected abstract void OnRunAttack();
    protected abstract void OnRunJumpAttack();
}
