/// <summary>
/// Maps a gatcha index to one GatchaGradeType value and one GatchaGradeType2 value; GetKey returns
/// the index, so rows are looked up by it.
/// </summary>
public class GatchaGradeData : SingleKeyData
{
    int _gatchaIndex;
    GatchaGradeType _gatcha1GradeType;
    GatchaGradeType2 _gatcha2GradeType;

    public GatchaGradeData(int gatchaIndex, GatchaGradeType gatcha1GradeType, GatchaGradeType2 gatcha2GradeType)
    {
        _gatchaIndex = gatchaIndex;
        _gatcha1GradeType = gatcha1GradeType;
        _gatcha2GradeType = gatcha2GradeType;
    }

    public int GatchaIndex { get { return _gatchaIndex; } }
    public GatchaGradeType Gatcha1GradeType { get { return _gatcha1GradeType; } }
    public GatchaGradeType2 Gatcha2GradeType { get { return _gatcha2GradeType; } }

    public override object GetKey()
    {
        return _gatchaIndex;
    }
}
