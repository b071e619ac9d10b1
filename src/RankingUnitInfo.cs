#define Version_HD // Ranking

#if Version_HD
public class ExplicitRankingUnit : RankingUnit
{
	public override bool IsMe { get; set; }
	public override int Rank { get; set; }
	public override int Score { get; set; }
	public override int Distance { get; set; }
	public override int Wid { get; set; }
	public override int NextSendEnergy { get; set; }
	public override int NextRequestGift { get; set; }
	public override string ProviderUid { get; set; }
	public override string NickName { get; set; }
	public override string ImgUrl { get; set; }
	public override int GiftDeny { get; set; }
	public override int InviteDeny { get; set; }
    public override int Blocked { get; set; }
}
#endif

public abstract class RankingUnit
{
	public abstract bool IsMe { get; set; }
    public abstract int Rank { get; set; }
    public abstract int Score { get; set; }
    public abstract int Distance { get; set; }
    public abstract int Wid { get; set; }
	public abstract int NextSendEnergy { get; set; }
    public abstract int NextRequestGift { get; set; }
    public abstract string ProviderUid { get; set; }
    public abstract string NickName { get; set; }
    public abstract string ImgUrl { get; set; }
    public abstract int GiftDeny { get; set; }
	public abstract int InviteDeny { get; set; }
	public abstract int Blocked { get; set; }
}

public class RankingUnitInfo : RankingUnit
{
    bool m_bIsMe;
    int m_iRank;
	int m_iWid;
	string m_strProviderUid;
	int m_iScore;
    int m_iDistance;
    int m_iNextSendEnergy;
    int m_iNextRequestGift;
    int m_iGiftDeny;
	int m_iInviteDeny;
	int m_Blocked;

	public RankingUnitInfo()
	{
	}
	
	public RankingUnitInfo(bool isMe, int rank, int score)
	{
		IsMe = isMe;
		Rank = rank;
		m_iScore = score;
	}

	public override bool IsMe
	{
		set
		{
			m_bIsMe = value;
		}
		get
		{
			return m_bIsMe;
		}
	}
		
    public override int Rank
	{
		set
		{
			m_iRank = value;
		}
		get
		{
			return m_iRank;
		}
	}
	
	public override int Wid
	{
		set
		{
			m_iWid = value;
		}
		get
		{
			return m_iWid;
		}
	}
	
	public override string ProviderUid 
	{
		set
		{
			m_strProviderUid = value;
		}
		get
		{
			return m_strProviderUid;
		}
	} 
	
	public override string NickName
	{
        get
        {
            return AndroidMng.Instance().GetNickName(ProviderUid, m_iWid);
        }

        set { }
	}

    public override string ImgUrl
	{
        get
        {
            return AndroidMng.Instance().GetImgUrl(ProviderUid);
        }

        set { }
	}
	
	public override int Score
	{
		set
		{
			m_iScore = value;
		}
		get
		{
			return m_iScore;
		}
	}

	public override int Distance
	{
		set
		{
			m_iDistance = value;
		}
		get
		{
			return m_iDistance;
		}
	}

    public override int NextSendEnergy
    {
        set
        {
            m_iNextSendEnergy = value;
        }
        get
        {
            return m_iNextSendEnergy;
        }
    }

    public override int NextRequestGift
    {
        set
        {
            m_iNextRequestGift = value;
        }
        get
        {
            return m_iNextRequestGift;
        }
    }

    public override int GiftDeny
    {
        set
        {
            m_iGiftDeny = value;
        }
        get
        {
            return m_iGiftDeny;
        }
    }
	
	public override int InviteDeny
	{
		set
		{
			m_iInviteDeny = value;
		}
		get
		{
			return m_iInviteDeny;
		}
	}

	public override int Blocked
	{
		set
		{
			m_Blocked = value;
		}
		get
		{
			return m_Blocked;
		}
	}
}
