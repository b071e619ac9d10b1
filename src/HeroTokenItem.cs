/*
 * Hero token pickup showing an animation for one character type. Tokens spawned together share one
 * list, so touching one turns every other still-enabled token in the list into a force-magnetic
 * coin and disables it, and then disables the touched token. On enable a token disables itself at
 * once while a hero spirit run or wasp wing condition is active.
 */
using System.Collections.Generic;

using UnityEngine;

public class HeroTokenItem : AItem
{
	[SerializeField]
	private CharacterType _characterType;
	
	[SerializeField]
	private HeroTokenType _heroTokenType;
	
	[SerializeField]
	private tk2dAnimatedSprite _tokenAnimatedSprite;
	
	[SerializeField]
	private CoinType _changeCoinType;
	
	[SerializeField]
	private string _animNameTextFormat;
	
	private List<HeroTokenItem> _groupHeroTokenItems;

    public CharacterType CharacterType
    {
        get
        {
            return _characterType;
        }
    }
	
	public HeroTokenType HeroTokenType
	{
		get
		{
			return _heroTokenType;
		}
	}

	public virtual void ChangeHero(CharacterType characterType)
	{
		// Example: format "Token{0}" with a character type named Hero gives the clip name
		// "TokenHero".
		string animName = string.Format(_animNameTextFormat, characterType.ToString());
		_tokenAnimatedSprite.Play(animName);
		
		_characterType = characterType;
	}
	
	public void SetGroupHeroTokenItems(List<HeroTokenItem> groupHeroTokenItems)
	{
		_groupHeroTokenItems = groupHeroTokenItems;
	}
	
	private void ChangeToCoin()
	{
		MyPoolObject heroToken = Play.Instance.PoolManager.GetObject(_changeCoinType.ToString());
		CoinItem coin = heroToken.GetComponent<CoinItem>();
		// The coin gets no group, so it adds nothing to coin group counts or combos.
		coin.ResetGroupId();
		coin.transform.parent = transform.parent;
		coin.transform.localPosition = transform.localPosition;
		coin.Enable();
		// Set after Enable, so the coin flies toward the character until it is disabled, since
		// only disabling clears this flag.
		coin.IsForceMagnetic = true;
		Play.Instance.TileRoot.AddChild(heroToken);
	}

	protected override void OnMyTriggerEnter(Collider Col)
	{
		if (Col.gameObject.layer == LayerMask.NameToLayer(Common.LayerNameCharacter))
		{			
			foreach (HeroTokenItem heroTokenItem in _groupHeroTokenItems)
			{
				// Skips the touched token itself and tokens that have already been turned off.
				if (this == heroTokenItem)
				{
					continue;
				}
				
				if (!heroTokenItem.IsEnabled)
				{
					continue;
				}
				
				heroTokenItem.ChangeToCoin();
				heroTokenItem.Disable();
			}

            Disable();
		}
	}

    protected override void OnMyEnable()
    {
        base.OnMyEnable();

        if (null != Play.Instance)
        {
            // During these conditions no token should appear, so it is turned off before it can be
            // touched.
            if (Play.Instance.ConditionController.IsHeroSpiritRun() || Play.Instance.ConditionController.IsWaspWing())
            {
                Disable();
                return;
            }
        }

    }
}
