/// <summary>
/// Deck OK popup callback type that takes one untyped object parameter.
/// </summary>
public delegate void Delegate_PopUp_OK_Deck(object param);
