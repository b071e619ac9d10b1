/// <summary>
/// Gatcha select popup callback type taking one untyped object parameter.
/// </summary>
public delegate void Delegate_PopUp_GatchaSelect(object param);
