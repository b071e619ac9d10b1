/// <summary>
/// Callback type that receives one UserInfo and returns nothing at all.
/// </summary>
public delegate void DelegateUserInfo(UserInfo userInfo);
