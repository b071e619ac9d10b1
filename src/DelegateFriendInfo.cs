/// <summary>
/// Callback type that receives one FriendInfo and returns nothing at all.
/// </summary>
public delegate void DelegateFriendInfo(FriendInfo friendInfo);
