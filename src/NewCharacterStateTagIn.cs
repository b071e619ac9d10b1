/*
 * Tag-in entry state: places the hero relative to the camera, makes it invincible, applies
 * optional gacha boosts and launches a jump arc, and each update moves it forward. Icon_Black
 * heroes switch to Run on landing after a minimum time; all other heroes switch to SpecialAttack
 * once far enough ahead of the camera.
 */
using UnityEngine;

public class NewCharacterStateTagIn : ANewCharacterState
{
	public NewCharacterStateTagIn() : base(CharacterStateType.TagIn) {}

	float _elapsedTime;
	protected override void OnRun()
	{
		Owner.AnimationController.PlayAnimation("tagin");

		Owner.ConditionController.AddCondition(new ConditionInvincible(-1));

		PlayHeroData heroData = Play.Instance.PlayDataController.GetPlayHeroData(Owner.InfoController.CharacterType);
		if (heroData != null) {
			if(heroData.GetGatchaMostCoin())
				Owner.ConditionController.AddCondition(new ConditionMostCoin(Play.Instance.PlayDataController.MostCoinDuration));
			if(heroData.GetGatchaSAGaugeHero())
				Play.Instance.StartUseGatcha( GatchaType.SAGaugeHero );
		}

		// The start x is an offset added to the camera container's x, so placement follows the
		// camera.
		Vector3 startPosition = Owner.DataController.TagInStartPosition;
		startPosition.x += Play.Instance.MainCameraContainerTransform.position.x;
		Owner.transform.position = startPosition;
		
		float height = Owner.DataController.TagInJumpHeight;
		float duration = Owner.DataController.TagInJumpDuration;
		// Gravity and launch force are chosen so that launch force plus gravity times duration
		// equals zero; for example, height 2 and duration 1 give gravity -4 and force 4.
		float gravity = -2*height/(duration*duration);
		float additionalForce = -1*gravity*duration;
		
		Owner.MoveController.Init();
		Owner.MoveController.SetForce(gravity);
		Owner.MoveController.SetAddForce(additionalForce);

		_elapsedTime = 0;
	}

	protected override void OnInputLand(object param)
	{
		if (Owner.InfoController.HeroType != HeroType.Icon_Black) return;
		if( _elapsedTime < Common.TagInMinDuration )
			return;
		
		// Landing swaps the tag-in invincibility for colored invincibility of 1.5.
		Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
		Owner.ConditionController.AddCondition(new ConditionInvincibleWithColor(1.5f));

		ReplaceState(CharacterStateType.Run);
	}
	
	protected override void OnInputLandStay(object param)
	{
		if (Owner.InfoController.HeroType != HeroType.Icon_Black) return;
		if( _elapsedTime < Common.TagInMinDuration )
			return;
		
		Owner.ConditionController.RemoveCondition(ConditionType.Invincible);
		Owner.ConditionController.AddCondition(new ConditionInvincibleWithColor(1.5f));
		
		ReplaceState(CharacterStateType.Run);
	}

	protected override void OnUpdate()
	{
		Owner.MoveController.AdditionalMove(new Vector3(Owner.DataController.TagInSpeedX*Time.deltaTime, 0, 0));
		
		if (Owner.InfoController.HeroType != HeroType.Icon_Black)
		{
			float distance = Owner.transform.position.x - Play.Instance.MainCameraContainerTransform.position.x;
			if (distance >= Owner.DataController.TagInEndX)
			{
				// Start special attack when spirit.
				ReplaceState(CharacterStateType.SpecialAttack);
			}			
		}
		// Advanced after the checks; landing is accepted only once this reaches
		// Common.TagInMinDuration.
		_elapsedTime += Time.deltaTime;
	}
}
