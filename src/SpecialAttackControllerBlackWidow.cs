/*
 * Raises the character to _attackHeight over _moveDurationToAttackHeight, then holds it with zero
 * force and plays the attack effect. Hit is called after _hitDuration, and gravity is restored
 * with End after _duration, both timed from Attack.
 */
using UnityEngine;

public class SpecialAttackControllerBlackWidow : ASpecialAttackController
{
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

	protected override void OnRun()
	{
		float num = _attackHeight - base.transform.position.y;
		// A constant pull brings the launch speed to zero just at the height: a = -2d/t² and v0 =
		// -a·t. For example, d=200 and t=0.5 give a=-1600 and v0=800.
		float num2 = -2f * num / (_moveDurationToAttackHeight * _moveDurationToAttackHeight);
		float addForce = -1f * num2 * _moveDurationToAttackHeight;
		Owner.MoveController.SetForce(num2);
		Owner.MoveController.SetAddForce(addForce);
		Invoke("Attack", _moveDurationToAttackHeight);
		Owner.AnimationController.PlayAnimationByName(_animationName, false, false);
	}

	private void Attack()
	{
		Owner.MoveController.SetForce(0f);
		Owner.MoveController.SetAddForce(0f);
		Owner.EffectController.PlayEffect(_effectName);
		Invoke("OnEndHit", _hitDuration);
		Invoke("EndAttack", _duration);
	}

	private void OnEndHit()
	{
		Hit();
	}

	private void EndAttack()
	{
		float gravity = Owner.DataController.Gravity;
		Owner.MoveController.SetForce(gravity);
		End();
	}

	protected override void CallEndFunction()
	{
		_onEndSpecialAttackDel(true);
	}
}
