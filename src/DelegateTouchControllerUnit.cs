/// <summary>
/// Callback type that receives the TouchControllerUnit concerned, returning nothing.
/// </summary>
public delegate void DelegateTouchControllerUnit(TouchControllerUnit unit);
