/*
 * Timed magnet: sets the static AItem.isMagnetic flag and plays the Magnetic effect on the
 * character and the scene, keeps the character effect alive each tick until the duration passes,
 * then on end stops both effects and clears the flag.
 */
using UnityEngine;

public class CommonConditionMagnetic : ACommonCondition
{
	public CommonConditionMagnetic(float duration) : base(ConditionType.Magnetic)
	{
		_duration = duration;
	}

	protected override void OnRun ()
	{
		// The flag is static, so it affects every item until OnEnd clears it.
		AItem.isMagnetic = true;

		_elapsedTime = 0;
		
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.EffectController.PlayEffect(ConditionType.Magnetic.ToString());

		Play.Instance.EffectController.PlayEffect(ConditionType.Magnetic.ToString());

		// The gacha display starts only when hero data exists and its keep-magnetic index is above
		// zero.
		if(character.DataController.PlayHeroData != null && 0 < character.DataController.PlayHeroData.GatchaKeepMagneticIndex){//ガチャ：マグネット保持中はどんなえりであっても表示
			Play.Instance.StartUseGatcha(GatchaType.KeepMagnetic);
		}
	}
	
	protected override void OnEnd ()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		character.EffectController.StopEffect(ConditionType.Magnetic.ToString());
		
		Play.Instance.EffectController.StopEffect(ConditionType.Magnetic.ToString());

		AItem.isMagnetic = false;
	}
	
	protected override void OnMyUpdate ()
	{
		_elapsedTime += Time.deltaTime;
		if (_elapsedTime >= _duration)
		{
			SetEnded();
			return;
		}
		
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (false == character.EffectController.HasEffect(ConditionType.Magnetic.ToString()))
		{
			character.EffectController.PlayEffect(ConditionType.Magnetic.ToString());
		}
	}
	
	
	float _elapsedTime;
	float _duration;
}
