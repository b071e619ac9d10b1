/*
 * Invincibility pickup that disables itself on character contact and gives out its effect
 * duration. The duration combines a base value, a kept-item bonus added once in OnInit, and the
 * current hero's invincibility bonus. While a hero spirit run is active it disables itself instead
 * of appearing.
 */
using UnityEngine;

public class InvincibleItem : AItem
{
    [SerializeField]
    private float _conditionDuration;
    [SerializeField]
    private float _additionalInvincibleDuration;

    public float AdditionalInvincibleDuration
    {
        get
        {
            return _additionalInvincibleDuration;
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Added once at init, so the kept-item bonus is built into the stored base.
        _conditionDuration += Play.Instance.PlayDataController.GetKeepItem();
    }

    /// <summary>
    /// Example: base 5 plus kept bonus 1 stored as 6, plus hero bonus 2, gives 8.
    /// </summary>
    public float ConditionDuration
    {
        get
        {
            Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(character.InfoController.CharacterType);
            if (playHeroData == null)
            {
                // Without hero data there is no hero bonus, only the stored base.
                return _conditionDuration;
            }
            return _conditionDuration + playHeroData.GetGatchaKeepInvincible();
        }
    }
	
	protected override void OnMyEnable()
	{ 
		if (null != Play.Instance && Play.Instance.ConditionController.IsHeroSpiritRun())
		{
			// Disabled before base.OnMyEnable runs, so the renderers and collider are never turned
			// on.
			Disable();
			return;
		}
		base.OnMyEnable();
	}

    protected override void OnMyDisable()
    {
        base.OnMyDisable();
    }
	
	void OnTriggerEnter(Collider other)
	{
		if (LayerMask.NameToLayer(Common.LayerNameCharacter) == other.gameObject.layer)
		{
			Disable();
		}
	}
}
