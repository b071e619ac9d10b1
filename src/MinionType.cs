/// <summary>
/// Three minion kinds, Minion1 to Minion3, valued 0 to 2.
/// </summary>
public enum MinionType
{
    Minion1,
    Minion2,
    Minion3,
}
