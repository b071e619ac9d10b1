/// <summary>
/// Score record for one friend, keyed by Wid, that keeps the current and previous Score and
/// Distance in backing fields behind plain get/set properties. Clone copies all five fields into a
/// new object, and because every field is an int, the copy shares no state with the source.
/// </summary>
public class FriendUnitScore
{
    private int m_iWid;
    private int m_iScore;
    private int m_iOldScore;
    private int m_iDistance;
    private int m_iOldDistance;

	public FriendUnitScore()
	{
	}

    public FriendUnitScore Clone()
    {
        FriendUnitScore unitInfo = new FriendUnitScore();

        unitInfo.m_iWid = this.m_iWid;
        unitInfo.m_iScore = this.m_iScore;
        unitInfo.m_iOldScore = this.m_iOldScore;
        unitInfo.m_iDistance = this.m_iDistance;
        unitInfo.m_iOldDistance = this.m_iOldDistance;

        return unitInfo;
    }

    
    public int Wid
    {
        get { return m_iWid; }
        set { this.m_iWid = value; }
    }


    public int Score
    {
        get { return m_iScore; }
        set { this.m_iScore = value; }
    }

    public int OldScore
    {
        get { return m_iOldScore; }
        set { this.m_iOldScore = value; }
    }

    public int Distance
    {
        get { return m_iDistance; }
        set { this.m_iDistance = value; }
    }

    public int OldDistance
    {
        get { return m_iOldDistance; }
        set { this.m_iOldDistance = value; }
    }
}
