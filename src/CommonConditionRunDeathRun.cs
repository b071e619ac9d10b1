/*
 * Distance-limited run: records the camera's x on start, scales the character's speed by
 * RunDeathSpeedRate and sets the fly-magnet flag; once the camera has moved the given distance it
 * ends, forces a fly fall and restores speed.
 */
using UnityEngine;

public class CommonConditionRunDeathRun : ACommonCondition
{
	public CommonConditionRunDeathRun(float distance) : base(ConditionType.RunDeathRun)
	{
		_distance = distance;
	}

	protected override void OnRun ()
	{
		AItem.isFlyMagnetic = true;

		_startX = Play.Instance.MainCameraContainerTransform.position.x;
		
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.MoveController.SetSpeedXRate(Play.Instance.PlayDataController.RunDeathSpeedRate);

		Play.Instance.StartUseGatcha( GatchaType.RunDeath);
	}

	protected override void OnEnd ()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.StateController.ReplaceState( CharacterStateType.FlyForceFall );

		character.MoveController.ResetSpeedXRate();

		Play.Instance.EndUseGatcha( GatchaType.RunDeath);

		AItem.isFlyMagnetic = false;
	}

	protected override void OnMyUpdate()
	{
		// Distance is measured from the camera: for example, a start of 100 with a distance of 50
		// ends once the camera reaches 150.
		float distance = Play.Instance.MainCameraContainerTransform.position.x - _startX;
		if (distance >= _distance)
		{
			SetEnded();
			return;
		}
	}
	
	float _startX;
	float _distance;
}
