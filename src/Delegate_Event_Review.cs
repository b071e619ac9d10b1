/// <summary>
/// Review event callback type that takes no arguments and returns nothing.
/// </summary>
public delegate void Delegate_Event_Review();
