/*
 * Holds at most one ItemInfo per ItemType. A lookup of an absent type logs an error and returns
 * null.
 */
using System.Collections;
using System.Collections.Generic;

public class ItemListInfo : AInfo
{
	private Dictionary<ItemType, ItemInfo> _itemInfoDic = new Dictionary<ItemType, ItemInfo>();
	
	public ItemListInfo()
	{
	}
	
	public ItemInfo GetItemInfo(ItemType itemType)
	{
		ItemInfo itemInfo = null;
		_itemInfoDic.TryGetValue(itemType, out itemInfo);
		
		if (itemInfo == null)
		{
			LogManager.LogError("ItemListInfo.GetItemInfo cannot find itemInfo. itemType : " + itemType);
		}
		
		return itemInfo;
	}

	public IEnumerator GetItemInfoDicEnumerator()
    {
        return _itemInfoDic.GetEnumerator();
    }
	
	public void ClearItemInfoDic()
	{
		_itemInfoDic.Clear();
	}
	
	public void AddItemInfo(ItemInfo itemInfo)
	{
		// Throws ArgumentException for a type that is already present, so use ReplaceItemInfo to
		// overwrite.
		_itemInfoDic.Add(itemInfo.ItemType, itemInfo);
	}
	
	public void ReplaceItemInfo(ItemInfo itemInfo)
	{
		// Remove ignores an absent key, so this method both inserts new items and overwrites
		// existing ones.
		_itemInfoDic.Remove(itemInfo.ItemType);
		_itemInfoDic.Add(itemInfo.ItemType, itemInfo);
	}
}
