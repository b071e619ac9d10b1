/// <summary>
/// Server ints; NoticeUnitInfo notes 0 for the customer-centre notice and 1 for the push message.
/// </summary>
public enum NoticeType
{
    WebUrl = 0,
    Alert = 1,
    Underconstruction = 2,
}
