/// <summary>
/// A no-argument void callback, not assignable to the other two delegate types.
/// </summary>
public delegate void RechargeCashFailedDelegate();
