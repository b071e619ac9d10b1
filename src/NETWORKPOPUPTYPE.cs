/// <summary>
/// Network popup button layouts: OK alone (0), or OK with CANCEL.
/// </summary>
public enum NETWORKPOPUPTYPE
{
    OK,
    OK_CANCEL,
}
