/*
 * A shop slot with a serialized item type; a short focus starts the focus, then invokes Disappear
 * one second later.
 */
using UnityEngine;

public class MyUIInGameShopItemSlot : MyUIInGameItemSlot
{
	[SerializeField]
	private ItemType _itemType;

	public ItemType ItemType
	{
		get
		{
			return _itemType;
		}
	}

	public override void ShortFocus()
	{
		StartFocus();
		Invoke("Disappear", 1f);
	}
}
