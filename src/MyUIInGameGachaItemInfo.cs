/*
 * Fills the gacha item slots from a character's hero data and routes focus and visibility calls to
 * the slot that holds a given gacha type. SetCharacterInfo checks ten index fields in a fixed
 * order and collects each type whose index is above zero. SetGatchaItems then fills slots from the
 * front, enabling those and disabling the rest. The per-type calls search the slots by type and
 * log an error when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyUIInGameGachaItemInfo : MyUI
{
	[SerializeField] private MyUIInGameGachaItemSlot[] _itemSlots;

	public void SetGatchaItems(GatchaType[] gatchaTypes)
	{
		int i;
		// i carries over into the second loop; with 3 types and 5 slots, slots 0 to 2 are set and
		// enabled and slots 3 and 4 are disabled. gatchaTypes must have no more entries than there
		// are slots.
		for (i = 0; i < gatchaTypes.Length; ++i)
		{
			_itemSlots[i].SetGatchaType(gatchaTypes[i]);
			_itemSlots[i].Enable();
		}

		for (; i < _itemSlots.Length; ++i)
		{
			_itemSlots[i].Disable();
		}
	}

	void Awake()
	{
        // Every slot starts hidden until a character's data fills them.
        DisableAll();
	}

    public void SetCharacterInfo(Character character)
    {
        PlayHeroData playHeroData = character.DataController.PlayHeroData;
        
        if (playHeroData == null)
        {
        	// A character without hero data shows no gacha slots.
        	DisableAll();
        	return;
        }
        
        // The order of these checks sets the slot order: if only the magnetic and run-death
        // indices are positive, slot 0 gets KeepMagnetic and slot 1 gets RunDeath.
        List<GatchaType> gatchaList = new List<GatchaType>();
        if (0 < playHeroData.GatchaKeepHeroIndex) { gatchaList.Add(GatchaType.KeepHero); }
        if (0 < playHeroData.GatchaKeepInvincibleIndex) { gatchaList.Add(GatchaType.KeepInvincible); }
        if (0 < playHeroData.GatchaKeepMagneticIndex) { gatchaList.Add(GatchaType.KeepMagnetic); }
        if (0 < playHeroData.GatchaMoreCoinIndex) { gatchaList.Add(GatchaType.MoreCoin); }
        if (0 < playHeroData.GatchaMostCoinIndex) { gatchaList.Add(GatchaType.MostCoin); }
        if (0 < playHeroData.GatchaObstacleCoinIndex) { gatchaList.Add(GatchaType.ObstacleCoin); }
        if (0 < playHeroData.GatchaObstacleSAIndex) { gatchaList.Add(GatchaType.ObstacleSA); }
        if (0 < playHeroData.GatchaRunDeathIndex) { gatchaList.Add(GatchaType.RunDeath); }
        if (0 < playHeroData.GatchaSAGaugeChargeIndex) { gatchaList.Add(GatchaType.SAGaugeCharge); }
        if (0 < playHeroData.GatchaSAGaugeHeroIndex) { gatchaList.Add(GatchaType.SAGaugeHero); }
        SetGatchaItems(gatchaList.ToArray());
    }

	public void DisableAll()
	{
		for (int i = 0; i < _itemSlots.Length; ++i)
		{
			_itemSlots[i].Disable();
		}
	}

	public MyUIInGameGachaItemSlot GetItemSlot(GatchaType gatchaType)
	{
		// Returns the first slot with a matching type; Disable does not clear a slot's type, so a
		// disabled slot can still match.
		foreach (var itemSlot in _itemSlots)
		{
			if (itemSlot.GatchaType == gatchaType)
			{
				return itemSlot;
			}
		}

		return null;
	}

	public void ShortFocus(GatchaType gatchaType)
	{
		MyUIInGameGachaItemSlot itemSlot = GetItemSlot(gatchaType);

		if (null == itemSlot)
		{
			Debug.LogError("ShortFocus itemSlot is null. : " + gatchaType);
			return;
		}

		itemSlot.ShortFocus();
	}

	public void StartFocus(GatchaType gatchaType)
	{
		MyUIInGameGachaItemSlot itemSlot = GetItemSlot(gatchaType);

		if (null == itemSlot)
		{
			Debug.LogError("StartFocus itemSlot is null. : " + gatchaType);
			return;
		}

		itemSlot.StartFocus();
	}

	public void EndFocus(GatchaType gatchaType)
	{
		MyUIInGameGachaItemSlot itemSlot = GetItemSlot(gatchaType);

		if (null == itemSlot )
		{
			Debug.LogError("EndFocus itemSlot is null. : " + gatchaType);
			return;
		}

		itemSlot.EndFocus();
	}

	public void Disappear(GatchaType gatchaType)
	{
		MyUIInGameGachaItemSlot itemSlot = GetItemSlot(gatchaType);

		if (null == itemSlot )
		{
			Debug.LogError("Disappear itemSlot is null. : " + gatchaType);
			return;
		}

		itemSlot.Disappear();
	}

	public void Disable(GatchaType gatchaType)
	{
		MyUIInGameGachaItemSlot itemSlot = GetItemSlot(gatchaType);

		if (null == itemSlot)
		{
			Debug.LogError("Disable itemSlot is null. : " + gatchaType);
			return;
		}

		itemSlot.Disable();
	}

	public void Enable(GatchaType gatchaType)
	{
		MyUIInGameGachaItemSlot itemSlot = GetItemSlot(gatchaType);

		if (null == itemSlot )
		{
			Debug.LogError("Enable itemSlot is null. : " + gatchaType);
			return;
		}

		itemSlot.Enable();
	}
}
