/// <summary>
/// Common.GatchaPoint scores the lower-case names e..aaa as 1..7.
/// </summary>
public enum GatchaGradeType
{
    none = 0,
    e,
    d,
    c,
    b,
    a,
    aa,
    aaa,
}
