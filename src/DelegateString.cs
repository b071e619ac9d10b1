/// <summary>
/// Callback type that receives one string, its parameter called name.
/// </summary>
public delegate void DelegateString(string name);
