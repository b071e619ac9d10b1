/// <summary>
/// Callback type that receives one ItemInfo and returns nothing at all.
/// </summary>
public delegate void DelegateItemInfo(ItemInfo itemInfo);
