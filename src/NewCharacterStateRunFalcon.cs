/*
 * Run state for one hero: on entry it resolves the run sound, stops the jump sound and caps height
 * at the normal action's high mark. Each update starts or stops the run sound and animation as
 * ground contact changes, and plays a tread jump that resets after 30% of TreadJumpDuration.
 */
using UnityEngine;

public class NewCharacterStateRunFalcon : ANewCharacterState
{
	public NewCharacterStateRunFalcon() : base(CharacterStateType.Run) {}
	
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

		if (null != characterSoundMapData)
		{
			Owner.EffectController.StopEffect(characterSoundMapData.GetSoundName("Jump"));
		}
		
		_runStarted = false;
		
		// Caps height at the HighMark of the Normal action unit; the cast requires that unit to be
		// a CharacterActionUnitControllerNormal.
		CharacterActionUnitControllerNormal characterActionUnitController = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(CharacterActionUnitControllerType.Normal);
		Owner.MoveController.LimitToHighMark(characterActionUnitController.HighMark);
		
		_isLanded = false;
	}
	
	protected override void OnUpdate()
	{
		// Checking if state stay running....
		_isLanded = Owner.MoveController.IsCheckHighLanded();
		// Ground contact here comes from IsCheckHighLanded; _runStarted makes the sound and
		// animation change only on transitions.
		if (_runStarted && !_isLanded)
		{
			// Stop running
			Owner.EffectController.StopEffect(_soundName);
			_runStarted = false;
		}
		else if (!_runStarted && _isLanded)
		{
			// Running.
			if (!Owner.EffectController.HasEffect(_soundName))
			{
				// Played only when not already playing, so landing again does not start a second
				// instance.
				Owner.EffectController.PlayEffect(_soundName);
			}
			Owner.AnimationController.PlayAnimation("run");
			_runStarted = true;
		}

		// end of state chek //
		
		if (Owner.MoveController.IsCheckTread)
		{
			// While a tread is flagged, threadTimer counts up; for example, a TreadJumpDuration of
			// 1.0 resets just after 0.3, then speed, height cap, gravity and the run animation are
			// restored.
			Owner.AnimationController.PlayAnimationByName("Falcon_Jump");
			threadTimer+=Time.deltaTime;

			if (threadTimer > Owner.DataController.TreadJumpDuration*0.3f) {
				threadTimer=0.0f;
				Owner.MoveController.IsCheckTread=false;
				Owner.MoveController.IsCheckTread=false;
				Owner.MoveController.SetCurrentSpeed();
				CharacterActionUnitControllerNormal characterActionUnitController = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(CharacterActionUnitControllerType.Normal);
				Owner.MoveController.LimitToHighMark(characterActionUnitController.HighMark);
				Owner.MoveController.SetForce(Owner.DataController.Gravity);
				Owner.AnimationController.PlayAnimation("run");

			}
		}
		
	}
	
	private float threadTimer;
	protected override void OnUpdateAnimation()
	{
		Debug.Log("[OnUpdateAnimation in]");
		Owner.AnimationController.PlayAnimation("run");
	}

	protected override void OnEnd()
	{
		Debug.Log("Stop _soundName : " + _soundName);
		// Stops both the mapped run sound and the generic Run effect.
		Owner.EffectController.StopEffect(_soundName);
		Owner.EffectController.StopEffect("Run");
	}
	
	protected override void OnInputTread(object param)
	{
		if(_isLanded == true || Owner.MoveController.IsLanded() == true)
		{
			return;
		}
	}
	
	protected override void OnInputAttack(object param)
	{	
		// The attack follows ground contact: RunAttack on the ground, RunJumpAttack in the air.
		if (Owner.MoveController.IsLanded() == true) {
			Owner.AttackController.RunAttack();
		} else {
			Owner.AttackController.RunJumpAttack();
		}
	}

	bool _isLanded = false;
	string _soundName;
	bool _runStarted;
}
