/// <summary>
/// Web view popup callback type with no arguments and no result.
/// </summary>
public delegate void Delegate_PopUp_WebView();
