/*
 * Magnet pickup that disables itself on character contact and gives out its effect duration: base
 * plus kept-item bonus, added once in Start, plus the hero's magnet bonus. While a hero spirit run
 * is active it disables itself instead of appearing.
 */
using UnityEngine;

public class MagneticItem : AItem
{
	[SerializeField]
    private float _conditionDuration;

    void Start()
    {
        // Start runs once per component, so the bonus is added to the stored base only once.
        _conditionDuration += Play.Instance.PlayDataController.GetKeepItem();
	}
	
    /// <summary>
    /// Example: stored 7 (base 6 plus kept 1) and hero bonus 3 give 10.
    /// </summary>
    public float ConditionDuration
    {
        get
        {
            Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(character.InfoController.CharacterType);
            if (playHeroData == null)
            {
                return _conditionDuration;
            }
            return _conditionDuration + playHeroData.GetGatchaKeepMagnetic();
        }
    }
	
	protected override void OnMyEnable()
	{ 
		if (null != Play.Instance && Play.Instance.ConditionController.IsHeroSpiritRun())
		{
			// Disabled before base.OnMyEnable runs, so renderers and collider stay off.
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
