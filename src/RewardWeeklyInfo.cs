/// <summary>
/// Holds last week's rank and the reward balances as plain properties. LastWeekRank reads -1 until
/// set, while the other ints read 0. showPopup is a bare public field with no accessor.
/// </summary>
public class RewardWeeklyInfo
{
	int m_iLastWeekRank = -1;
    int m_iRewardMoney;
	int m_iGameMoneyBalance;
	int m_iItem1Balance=0;
	int m_iItem2Balance=0;
	
	public bool showPopup;

	public int LastWeekRank
	{
		set { m_iLastWeekRank = value; }
		get { return m_iLastWeekRank; }
	}
	
	public int RewardMoney
	{
        set { m_iRewardMoney = value; }
        get { return m_iRewardMoney; }
    }
	
	public int GameMoneyBalance
    {
        set { m_iGameMoneyBalance = value; }
        get { return m_iGameMoneyBalance; }
    }

	public int Item1Balance 
	{ 
		set { m_iItem1Balance = value; }
        get { return m_iItem1Balance; }
	}

	public int Item2Balance 
	{ 
		set { m_iItem2Balance = value; }
        get { return m_iItem2Balance; }
	}
}
