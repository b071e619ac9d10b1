/*
 * Recharger pickup that, on character contact, fills the special attack gauge by its base value
 * plus the hero's charge bonus and plays an effect. Enabling plays its animation unless a hero
 * spirit run is active, in which case it disables itself.
 */
using UnityEngine;

public class RechargerItem : AItem
{
    [SerializeField]
    private float _ReChaValue;

    [SerializeField]
    tk2dAnimatedSprite tk2dAnim;


    protected override void OnMyTriggerEnter(Collider Col)
    {
        if (Col.gameObject.layer == LayerMask.NameToLayer(Common.LayerNameCharacter))
        {
			// Example: base 10 plus hero bonus 5 recharges the gauge by 15.
			float add = _ReChaValue;
			
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
			PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(character.InfoController.CharacterType);
			if (null != playHeroData)
			{
				add += playHeroData.GetGatchaSAGaugeCharge();
			}
			
			Play.Instance.RechargeSpecialAttackGauge(add);
			Play.Instance.EffectController.PlayEffect("IngameItem_Recharger");

            // Calls the hook directly, which hides the renderers and collider and stops the
            // animation.
            OnMyDisable();
        }
    }

    protected override void OnMyEnable()
    {
		if (null != Play.Instance && Play.Instance.ConditionController.IsHeroSpiritRun())
		{
			// Disabled before base.OnMyEnable runs, so the item never appears during a hero spirit
			// run.
			Disable();
			return;
		}
		base.OnMyEnable();
		if (null != tk2dAnim)
		{
			tk2dAnim.Play();
		}
    }

    protected override void OnMyDisable()
    {
		base.OnMyDisable();
		if (null != tk2dAnim)
		{
			tk2dAnim.Stop();
		}
    }
}
