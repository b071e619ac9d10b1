/*
 * Timed invincibility: OnRun plays the Invincible effect on the character and on the play scene
 * and may start the KeepInvincible gacha display; each tick advances the timer and replays the
 * character effect if it stopped; OnEnd stops both effects and adds colored invincibility for the
 * extra duration.
 */
using UnityEngine;

public class CommonConditionInvincible : ACommonCondition
{
	public CommonConditionInvincible(float duration, float additionalInvincibleDuration) : base(ConditionType.Invincible)
	{
		_duration = duration;
		_additionalInvincibleDuration = additionalInvincibleDuration;
	}
	
	protected override void OnRun ()
	{
		_elapsedTime = 0;

		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.EffectController.PlayEffect(ConditionType.Invincible.ToString());

		Play.Instance.EffectController.PlayEffect(ConditionType.Invincible.ToString());

		// The gacha display starts only when hero data exists and its keep-invincible index is
		// above zero.
		if(character.DataController.PlayHeroData != null && 0 < character.DataController.PlayHeroData.GatchaKeepInvincibleIndex){//ガチャ：インビンシブル保持中はどんなえりであっても表示
			Play.Instance.StartUseGatcha(GatchaType.KeepInvincible);
		}
	}
	
	protected override void OnEnd ()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.EffectController.StopEffect(ConditionType.Invincible.ToString());

		Play.Instance.EffectController.StopEffect(ConditionType.Invincible.ToString());

		character.ConditionController.AddCondition(new ConditionInvincibleWithColor(_additionalInvincibleDuration));
	}
	
	protected override void OnMyUpdate ()
	{
		_elapsedTime += Time.deltaTime;
		// When the timer reaches the duration, only the flag is raised; the cleanup in OnEnd runs
		// when End is called.
		if (_elapsedTime >= _duration)
		{
			SetEnded();
			return;
		}
		
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (false == character.EffectController.HasEffect(ConditionType.Invincible.ToString()))
		{
			character.EffectController.PlayEffect(ConditionType.Invincible.ToString());
		}
	}
	
	
	float _elapsedTime;
	float _duration;
	float _additionalInvincibleDuration;
}
