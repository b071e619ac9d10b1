/*
 * Spawner that places a hero token and then disables itself. On enable it picks a pool name from
 * the hero's purchase and trial state, takes that token from the pool, places it at its own
 * position under its own parent, sets its hero and trial count, and hands each token the shared
 * group list that HeroTokenItem uses on pickup.
 */
using System.Collections.Generic;

using UnityEngine;

public class HeroTokenItemSetter : AItem
{
	[SerializeField]
	private CharacterType _characterType;
	[SerializeField]
	private string _disabledName;
	[SerializeField]
	private string _doubleCoinName;
	[SerializeField]
	private string _noramlName;
	[SerializeField]
	private string _trialName;

    protected override void OnMyEnable()
    {
        base.OnMyEnable();

        List<HeroTokenItem> groupHeroTokenItems = new List<HeroTokenItem>();
		
		PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(_characterType);
		
		RelayDeckUnit relayDeckUnit = Play.Instance.PlayDataController.GetRelayDeckData(_characterType);
		
		if (relayDeckUnit == null) 
		{
			// Returns before spawning or disabling, so the setter stays enabled with no token.
			Debug.LogError("[HeroTokenItemSetter] OnMyEnable Error : RelayDeckUnit is null : " + _characterType.ToString());
			return;
		}

		MyPoolObject myPoolObject = null;
		
		// Example: a purchased hero gets the double-coin token; an unpurchased hero with
		// TrialCount 0 gets the disabled token, and with TrialCount 2 the trial token.
		if (playHeroData.IsPurchased)
		{		
			myPoolObject = Play.Instance.PoolManager.GetObject(_doubleCoinName);
		}
		else
		{		
			if (playHeroData.TrialCount <= 0)
			{
				myPoolObject = Play.Instance.PoolManager.GetObject(_disabledName);
			}
			else
			{
				myPoolObject = Play.Instance.PoolManager.GetObject(_trialName);
			}
			
		}
		
		GameObject _goHeroToken = myPoolObject.gameObject;
		// Setting the world position first keeps it, since changing the parent preserves world
		// position.
		_goHeroToken.transform.position = transform.position;
		_goHeroToken.transform.parent = transform.parent;

		HeroTokenItem heroTokenItem = _goHeroToken.GetComponent<HeroTokenItem>();
		heroTokenItem.ChangeHero(_characterType);
		heroTokenItem.Enable();

		Play.Instance.TileRoot.AddChild(myPoolObject);

		groupHeroTokenItems.Add(heroTokenItem);
		
		if (HeroTokenType.trial == heroTokenItem.HeroTokenType)
		{
			// The cast throws InvalidCastException if a token reporting trial is not a
			// HeroTokenItemTrial.
			HeroTokenItemTrial heroTokenItemTrial = (HeroTokenItemTrial)heroTokenItem;
			heroTokenItemTrial.SetTrialCount(playHeroData.TrialCount);
		}
		
		// Every token in the list receives the same list object, which HeroTokenItem walks on
		// pickup.
		foreach (HeroTokenItem heroTokenItemLocal in groupHeroTokenItems)
		{
			if (this != heroTokenItemLocal)
			{
				heroTokenItemLocal.SetGroupHeroTokenItems(groupHeroTokenItems);
			}
		}
		
		Disable();
    }
}
