/*
 * Timed spirit run: on start it disables the character's time limit and marks the HeroSpirit item
 * in use; once the duration passes it sends a tag-out timeout input, kills the character and ends
 * item use.
 */
using UnityEngine;

public class CommonConditionHeroSpiritRun : ACommonCondition
{
	public CommonConditionHeroSpiritRun(float duration) : base(ConditionType.HeroSpiritRun)
	{
		_duration = duration;
	}

	protected override void OnRun ()
	{
		_elapsedTime = 0;
		_ended = false;

		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.TimeLimitController.Disable();

		Play.Instance.StartUseItem(ItemType.HeroSpirit);

	}

	protected override void OnEnd ()
	{
	}
	
	protected override void OnMyUpdate ()
	{	
		_elapsedTime += Time.deltaTime;
		// _ended keeps this block from running again, since this condition does not call SetEnded.
		if (!_ended && _elapsedTime >= _duration)
		{
			_ended = true;
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
			character.StateController.Input(StateInputType.TagOutTimeOut, true);
			Play.Instance.DieCharacter();
			Play.Instance.EndUseItem(ItemType.HeroSpirit);
			return;
		}
	}
	
	
	float _elapsedTime;
	float _duration;
	bool _ended;
}
