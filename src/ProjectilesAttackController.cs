/*
 * Fires a fixed list of projectile effects for a normal or jump attack with the attack or
 * jumpattack animation, then schedules End by Invoke after the configured duration; OnStop cancels
 * that pending call.
 */
using UnityEngine;

public class ProjectilesAttackController: AAttackController 
{
	[SerializeField] protected string[] _attackProjectileEffectUnitNames;
	[SerializeField] protected float _attackDuration;

	[SerializeField] protected string[] _jumpProjectileEffectUnitNames;
	[SerializeField] protected float _jumpAttackDuration;

	protected override void OnRunAttack()
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		Owner.AnimationController.PlayAnimation("attack");
		foreach (string effectName in _attackProjectileEffectUnitNames)
		{
			Owner.EffectController.PlayEffect(effectName);
			// The mapped Attack sound plays once per effect, so three effects play it three times.
			if (soundMapData != null)
				Owner.EffectController.PlayEffect(soundMapData.GetSoundName("Attack"));
		}
		// The delay is in seconds and starts after the effects have been played.
		Invoke("End", _attackDuration);
	}

	protected override void OnRunJumpAttack()
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		Owner.AnimationController.PlayAnimation("jumpattack");
		foreach (string effectName in _jumpProjectileEffectUnitNames)
		{
			Owner.EffectController.PlayEffect(effectName);
			if (soundMapData != null)
				Owner.EffectController.PlayEffect(soundMapData.GetSoundName("Attack"));
		}
		Invoke("End", _jumpAttackDuration);
	}

	protected override void OnStop()
	{
		CancelInvoke();
	}
}
