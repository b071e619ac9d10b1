/// <summary>
/// Callback type that receives one MailInfo and returns nothing at all.
/// </summary>
public delegate void DelegateMailInfo(MailInfo mailInfo);
