/*
 * Raises the character to _attackHeight, then holds it with zero force and plays the attack
 * motion. After _hitTime it shows the projectile: it calls Hit, plays the boomerang effect, spawns
 * an explosion effect attached to the camera container, and clears IsArmed. After _duration it
 * restores gravity and calls End. OnReturnBoomerang sets IsArmed again, plays a ground or jump
 * animation, and spawns the shield effect at the owner.
 */
using UnityEngine;

public class SpecialAttackControllerCaptainAmerica : ASpecialAttackController
{
	[SerializeField]
	private float _attackHeight;

	[SerializeField]
	private float _moveDurationToAttackHeight;

	[SerializeField]
	private float _hitTime;

	[SerializeField]
	private float _duration;

	[SerializeField]
	private BoomerangProjectile _projectileAsset;

	[SerializeField]
	private string _boomerangProjectileName;

	[SerializeField]
	private GameObject _CaptianAmericaSpecialAttackExplosionFX;

	[SerializeField]
	private GameObject CaptainAmericaSpecialAttackShieldComplete;

	protected override void OnRun()
	{
		float num = _attackHeight - base.transform.position.y;
		// Uses the same rise as the other special attacks; for example, d=100 and t=0.25 give a
		// force of -3200 and a launch speed of 800.
		float num2 = -2f * num / (_moveDurationToAttackHeight * _moveDurationToAttackHeight);
		float addForce = -1f * num2 * _moveDurationToAttackHeight;
		Owner.MoveController.SetForce(num2);
		Owner.MoveController.SetAddForce(addForce);
		Invoke("Attack", _moveDurationToAttackHeight);
		Owner.AnimationController.PlayAnimation("jumpup1", false, false);
	}

	private void Attack()
	{
		Owner.MoveController.SetForce(0f);
		Owner.MoveController.SetAddForce(0f);
		Invoke("ShowProjectile", _hitTime);
		Invoke("EndAttack", _duration);
		Owner.AnimationController.PlayAnimationByName("Captain_SattackMotion2", false, false);
	}

	private void ShowProjectile()
	{
		Hit();
		Owner.EffectController.PlayEffect(_boomerangProjectileName);
		GameObject gameObject = (GameObject)Object.Instantiate(_CaptianAmericaSpecialAttackExplosionFX);
		gameObject.transform.parent = Play.Instance.MainCameraContainerTransform;
		Vector3 localPosition = gameObject.transform.localPosition;
		// A local x of zero centres the explosion horizontally in the camera container and keeps
		// its y and z.
		localPosition.x = 0f;
		gameObject.transform.localPosition = localPosition;
		Owner.InfoController.IsArmed = false;
	}

	private void OnReturnBoomerang()
	{
		Owner.InfoController.IsArmed = true;
		// The animation is chosen by whether the controller was grounded on its last move.
		if (Owner.MoveController.IsLanded())
		{
			Owner.AnimationController.PlayAnimationByName("Captain_Attack2", true, true);
		}
		else
		{
			Owner.AnimationController.PlayAnimationByName("Captain_Attack2Jump", true, true);
		}
		GameObject obj = (GameObject)Object.Instantiate(CaptainAmericaSpecialAttackShieldComplete);
		obj.transform.position = Owner.transform.position;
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
