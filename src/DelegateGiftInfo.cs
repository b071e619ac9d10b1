/// <summary>
/// Callback type that receives one GiftInfo and returns nothing at all.
/// </summary>
public delegate void DelegateGiftInfo(GiftInfo giftInfo);
