/// <summary>
/// Callback type that receives an AProtocol instance and returns nothing.
/// </summary>
public delegate void DelegateProtocol(AProtocol protocol);
