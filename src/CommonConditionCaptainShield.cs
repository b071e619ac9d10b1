/*
 * Shield condition that shows the CaptainShield effect on the current character and marks the item
 * in use while active; on end it stops the effect, adds colored invincibility for a configured
 * extra time and ends item use.
 */
using UnityEngine;

public class CommonConditionCaptainShield : ACommonCondition
{
	public CommonConditionCaptainShield() : base(ConditionType.CaptainShield)	{}
	
	protected override void OnRun()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		
		character.EffectController.PlayEffect("CaptainShield");
		
		Play.Instance.StartUseItem(ItemType.CaptainShield);
	}
	
	protected override void OnEnd()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		
		character.EffectController.StopEffect("CaptainShield");
		character.ConditionController.AddCondition(new ConditionInvincibleWithColor(Play.Instance.PlayDataController.CaptainShieldAdditionalInvincibleDuration));

		Play.Instance.EndUseItem(ItemType.CaptainShield);
	}
	
	protected override void OnMyUpdate()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		
		// Replays the effect on any tick where it has stopped, so it stays visible for the whole
		// condition.
		if (false == character.EffectController.HasEffect("CaptainShield"))
		{
			character.EffectController.PlayEffect("CaptainShield");
		}
	}
}
