/// <summary>
/// Same names and values as GatchaGradeType: none 0, e through aaa 1 to 7.
/// </summary>
public enum GatchaGradeType2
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
