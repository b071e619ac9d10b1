/*
 * Run state for another hero: entry applies gravity and plays the land animation and land effects,
 * and each update starts or stops the Run effect and mapped run sound when ground contact changes.
 * Attack presses and holds both trigger RunAttack, and releasing the hold stops the animation.
 */
using UnityEngine;

public class NewCharacterStateRunRedHulk : ANewCharacterState
{
	public NewCharacterStateRunRedHulk() : base(CharacterStateType.Run) {}
	
	protected override void OnRun()
	{
		CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		if (null != characterSoundMapData)
		{
			_soundName = characterSoundMapData.GetSoundName("Run");
		}
		else
		{
			_soundName = string.Empty;
		}
		
		_runStarted = false;
		
		// Entry treats the hero as just landed: gravity is applied and the land animation and
		// sounds play before running starts.
		Owner.MoveController.SetForce(Owner.DataController.Gravity);
		Owner.AnimationController.PlayAnimation("land", true);
		
		if (null != characterSoundMapData)
		{
			Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("Land"));
		}
		Owner.EffectController.PlayEffect("Land");
		
		_isLanded = false;
	}
	
	protected override void OnUpdate()
	{
		// Checking if state stay running....
		_isLanded = Owner.MoveController.IsLanded();
		if (_runStarted && !_isLanded)
		{
			// Stop running
			Owner.EffectController.StopEffect("Run");
			Owner.EffectController.StopEffect(_soundName);
			_runStarted = false;
		}
		else if (!_runStarted && _isLanded)
		{
			// Running.
			Owner.EffectController.PlayEffect("Run");
			Owner.EffectController.PlayEffect(_soundName);
			_runStarted = true;
		}
	}
	
	protected override void OnUpdateAnimation()
	{
		// The run animation is skipped while an attack hold is active, so it does not replace the
		// attack animation.
		if (Owner.StateController.CurrentAttackInputType != StateInputType.AttackHold)
		{
			Owner.AnimationController.PlayAnimation("run");
		}
	}
	
	protected override void OnEnd()
	{
		Owner.EffectController.StopEffect(_soundName);
		Owner.EffectController.StopEffect("Run");
	}
	
	protected override void OnInputTread(object param)
	{
		// Treads are ignored on the ground; in the air the base state handles them.
		if(_isLanded == true || Owner.MoveController.IsLanded() == true)
		{
			return;
		}
		
		base.OnInputTread(param);
	}
	
	protected override void OnInputAttack(object param)
	{			
		Owner.AttackController.RunAttack();
	}
	
	protected override void OnInputAttackHold(object param)
	{
		Owner.AttackController.RunAttack();
	}
	
	protected override void OnInputAttackHoldEnd(object param)
	{
		Owner.AnimationController.StopAnimation();
	}
	
	bool _isLanded = false;
	string _soundName;
	bool _runStarted;
}
