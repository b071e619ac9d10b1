/*
 * Forced flight over a distance: on start it switches the character to ForceFly, raises horizontal
 * speed and sets the fly-magnet flag; once the camera has advanced the distance it drops to
 * FlyFall, restores speed, adds colored invincibility and ends item use.
 */
using UnityEngine;

public class CommonConditionWaspWing : ACommonCondition
{
	public CommonConditionWaspWing(float distance) : base(ConditionType.WaspWing)
	{
		_distance = distance;
	}

	protected override void OnRun ()
	{
		AItem.isFlyMagnetic = true;

		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.StateController.ReplaceState(CharacterStateType.ForceFly);

		// Recorded after the state change; OnMyUpdate measures progress as the camera's x minus
		// this value.
		_startX = Play.Instance.MainCameraContainerTransform.position.x;
		
		character.MoveController.SetSpeedXRate(Play.Instance.PlayDataController.WaspWingSpeedRate);

		Play.Instance.StartUseItem(ItemType.WaspWing);
	}
	
	protected override void OnEnd ()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.StateController.ReplaceState(CharacterStateType.FlyFall);

		character.MoveController.ResetSpeedXRate();

		character.ConditionController.AddCondition(new ConditionInvincibleWithColor(Play.Instance.PlayDataController.WaspWingAdditionalInvincibleDuration));
		
		Play.Instance.EndUseItem(ItemType.WaspWing);

		AItem.isFlyMagnetic = false;
	}
	
	protected override void OnMyUpdate()
	{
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
