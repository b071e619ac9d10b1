/// <summary>
/// Common popup callback type that takes one untyped object parameter.
/// </summary>
public delegate void Delegate_CommonPopUp(object param);
