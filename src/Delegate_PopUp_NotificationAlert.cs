/// <summary>
/// Notification alert callback type that takes no arguments and returns nothing.
/// </summary>
public delegate void Delegate_PopUp_NotificationAlert();
