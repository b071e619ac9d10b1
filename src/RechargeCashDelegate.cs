/// <summary>
/// Same empty signature as the recharge delegates beside it, yet a distinct type.
/// </summary>
public delegate void RechargeCashDelegate();
