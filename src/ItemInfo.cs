/// <summary>
/// An immutable pair of item type and amount, and ItemListInfo stores one per ItemType.
/// </summary>
public class ItemInfo : AInfo
{
	private ItemType _itemType;
	private int _amount;
	
	public ItemInfo(ItemType itemType, int amount)
	{
		_itemType = itemType;
		_amount = amount;
	}
	
	public ItemType ItemType
	{
		get { return _itemType; }
	}
	
	public int Amount
	{
		get { return _amount; }
	}
}
