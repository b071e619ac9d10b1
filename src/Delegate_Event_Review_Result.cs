/// <summary>
/// Review result callback type that takes one untyped object parameter.
/// </summary>
public delegate void Delegate_Event_Review_Result(object param);
