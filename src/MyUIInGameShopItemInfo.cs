/*
 * Maps item types to a fixed set of slots and forwards focus and visibility calls to the slot
 * whose ItemType matches.
 */
using UnityEngine;

public class MyUIInGameShopItemInfo : MyUI
{
	[SerializeField]
	private MyUIInGameShopItemSlot[] _itemSlots;

	public void SetShopItems(ItemType[] itemTypes)
	{
		// Every slot is disabled first, then the first slot matching each requested type is
		// enabled. Types with no slot are ignored, and duplicate types enable the same slot again.
		for (int i = 0; i < _itemSlots.Length; i++)
		{
			_itemSlots[i].Disable();
		}
		ItemType[] array = itemTypes;
		foreach (ItemType itemType in array)
		{
			MyUIInGameShopItemSlot[] itemSlots = _itemSlots;
			foreach (MyUIInGameShopItemSlot myUIInGameShopItemSlot in itemSlots)
			{
				if (myUIInGameShopItemSlot.ItemType == itemType)
				{
					myUIInGameShopItemSlot.Enable();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Linear search that returns the first match, or null when no slot has the type. The
	/// forwarding methods below call the result without checking, so each type passed to them must
	/// have a slot.
	/// </summary>
	public MyUIInGameShopItemSlot GetItemSlot(ItemType itemType)
	{
		MyUIInGameShopItemSlot[] itemSlots = _itemSlots;
		foreach (MyUIInGameShopItemSlot myUIInGameShopItemSlot in itemSlots)
		{
			if (myUIInGameShopItemSlot.ItemType == itemType)
			{
				return myUIInGameShopItemSlot;
			}
		}
		return null;
	}

	public void ShortFocus(ItemType itemType)
	{
		MyUIInGameShopItemSlot itemSlot = GetItemSlot(itemType);
		itemSlot.ShortFocus();
	}

	public void StartFocus(ItemType itemType)
	{
		MyUIInGameShopItemSlot itemSlot = GetItemSlot(itemType);
		itemSlot.StartFocus();
	}

	public void EndFocus(ItemType itemType)
	{
		MyUIInGameShopItemSlot itemSlot = GetItemSlot(itemType);
		itemSlot.EndFocus();
	}

	public void Disappear(ItemType itemType)
	{
		MyUIInGameShopItemSlot itemSlot = GetItemSlot(itemType);
		itemSlot.Disappear();
	}

	public void Disable(ItemType itemType)
	{
		MyUIInGameShopItemSlot itemSlot = GetItemSlot(itemType);
		itemSlot.Disable();
	}

	public void Enable(ItemType itemType)
	{
		MyUIInGameShopItemSlot itemSlot = GetItemSlot(itemType);
		itemSlot.Enable();
	}
}
