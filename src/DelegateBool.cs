/// <summary>
/// Callback type that receives a single bool value and returns nothing.
/// </summary>
public delegate void DelegateBool(bool value);
