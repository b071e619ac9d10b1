/// <summary>
/// Buy popup callback type that takes one untyped object parameter.
/// </summary>
public delegate void Delegate_CommonPopUp_Buy(object param);
