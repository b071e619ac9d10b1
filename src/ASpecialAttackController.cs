/*
 * Runs the shared part of a character's special attack. Run plays the character's mapped
 * special-attack sound if there is one, counts the attack, marks the character as attacking,
 * resets invincibility and movement, and then hands control to the subclass through OnRun. The
 * subclass calls Hit when its blow lands and End when it finishes. End replaces the invincibility
 * with a timed one, schedules projectile cleanup, clears the attacking flag and reports back
 * through CallEndFunction, using the delegate stored by Run.
 */
using UnityEngine;

public abstract class ASpecialAttackController : AController
{
	[SerializeField]
	private AProjectile _specialAttackProjectileAsset;

	[SerializeField]
	private float _specialAttackStartTime;

	[SerializeField]
	private float _specialAttackDelayAfterEnd;

	[SerializeField]
	private bool _invincibleOnStart;

	[SerializeField]
	private float _invincibleDurationAfterEnd;

	[SerializeField]
	private string _commonSpecialAttackEffectName;

	[SerializeField]
	private string _commonObstacleCoinEffectName;

	[SerializeField]
	private string _shakeEffectName;

	protected DelegateBool _onEndSpecialAttackDel;

	private bool _isAttacking;

	private AProjectile _specialAttackProjectile;

	protected string ShakeEffectName
	{
		get
		{
			return _shakeEffectName;
		}
	}

	public bool IsAttacking
	{
		get
		{
			return _isAttacking;
		}
	}

	public void Run(DelegateBool onEndSpecialAttackDel)
	{
		CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		if (characterSoundMapData != null)
		{
			Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("SpecialAttack"));
		}
		Play.Instance.PlayInfo.SpecialAttackCount++;
		_isAttacking = true;
		// Kept for End and for the subclasses' CallEndFunction; when it is null, End skips the
		// callback.
		_onEndSpecialAttackDel = onEndSpecialAttackDel;
		// Any current invincible condition is removed before the new one is added, so conditions
		// are replaced rather than stacked.
		Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
		Owner.ConditionController.AddCondition(new ConditionInvincible(-1f));
		if (_invincibleOnStart)
		{
			Owner.ConditionController.AddCondition(new ConditionInvincible(50f));
		}
		// Resets the last-position record and the horizontal speed rate before the subclass sets
		// its own forces in OnRun.
		Owner.MoveController.Init();
		OnRun();
	}

	protected abstract void OnRun();

	protected void Hit()
	{
		// When the hero data's GetGatchaObstacleCoin returns true, the obstacle-coin effect plays
		// instead of the common special-attack effect.
		if (Owner.DataController.PlayHeroData.GetGatchaObstacleCoin())
		{
			Owner.EffectController.PlayEffect(_commonObstacleCoinEffectName);
		}
		else
		{
			Owner.EffectController.PlayEffect(_commonSpecialAttackEffectName);
		}
	}

	protected void End()
	{
		if (_invincibleOnStart)
		{
			Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
		}
		// The cleanup is run later through Invoke by method name, so renaming
		// DestroySpecialAttackProjectile would quietly stop it from running.
		Invoke("DestroySpecialAttackProjectile", _specialAttackDelayAfterEnd);
		Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
		// After the attack, the invincibility becomes a coloured one whose argument comes from
		// _invincibleDurationAfterEnd.
		Owner.ConditionController.AddCondition(new ConditionInvincibleWithColor(_invincibleDurationAfterEnd));
		_isAttacking = false;
		if (_onEndSpecialAttackDel != null)
		{
			CallEndFunction();
		}
	}

	protected abstract void CallEndFunction();

	private void DestroySpecialAttackProjectile()
	{
		if (null != _specialAttackProjectile)
		{
			UnityEngine.Object.Destroy(_specialAttackProjectile.gameObject);
		}
	}
}
