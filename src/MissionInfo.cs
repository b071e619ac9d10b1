/// <summary>
/// Carries one user's mission and play counters as plain int fields, plus a daily-mission date kept
/// as a string, all exposed through pass-through properties with no validation or range checks. Two
/// Clone methods build a fresh instance and copy every field into it. The parameterless one copies
/// this object. The other copies its argument and never reads this. Nothing here derives one
/// counter from another, so totals such as Distance are not kept in step with the per-hero
/// distances.
/// </summary>
public class MissionInfo
{
	int m_iWid;                  // 유저 아이디
	int m_iDistance;             // 이동거리
	int m_iDistanceJumpHero;     // 달리기 영웅 이동거리
	int m_iDistanceSmashHero;    // 돌진 영웅 이동거리
	int m_iDistanceFlyHero;      // 비행 영웅 이동거리
	int m_iGetCoin;              // 획득코인
	int m_iGetSARecharger;       // 기술게이지
	int m_iGetCoinBonus;         // 보물
	int m_iGetHeroToken;         // 영웅코인
	int m_iUseSpecialAttack;     // 특수공격 사용횟수 (지원받은 플레이어 공격 포함)
	int m_iUseItem;              // 아이템 사용횟수
	int m_iHuntMinion;           // 몬스터 사냥횟수
	int m_iPlayCount;            // 게임 시도횟수
	int m_iInviteFriends; // 초대한 친구수
	int m_iTopScore;  // 이번주 최고 점수
	int m_iDailyMissionCount;	// 데일리 미션 완료수
	int m_iDailyMissionCode; // 데일리 미션 코드
	/// <summary>
	/// Kept as text rather than a DateTime, so no format is enforced here and comparisons are
	/// whatever the caller does with the string.
	/// </summary>
	string m_strDailyMissionDate; // 데일리 미션 날짜

	/// <summary>
	/// Empty constructor: every int counter starts at 0 and DailyMissionDate at null until a caller
	/// sets them.
	/// </summary>
	public MissionInfo()
	{
	}

	public int Wid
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

	public int Distance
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
	
	public int DistanceJumpHero
	{
		set
		{
			m_iDistanceJumpHero = value;
		}
		get
		{
			return m_iDistanceJumpHero;
		}
	}

	public int DistanceSmashHero
	{
		set
		{
			m_iDistanceSmashHero = value;
		}
		get
		{
			return m_iDistanceSmashHero;
		}
	}

	public int DistanceFlyHero
	{
		set
		{
			m_iDistanceFlyHero = value;
		}
		get
		{
			return m_iDistanceFlyHero;
		}
	}

	public int GetCoin
	{
		set
		{
			m_iGetCoin = value;
		}
		get
		{
			return m_iGetCoin;
		}
	}

	public int GetSARecharger
	{
		set
		{
			m_iGetSARecharger = value;
		}
		get
		{
			return m_iGetSARecharger;
		}
	}
	
	public int GetCoinBonus
	{
		set
		{
			m_iGetCoinBonus = value;
		}
		get
		{
			return m_iGetCoinBonus;
		}
	}

	public int GetHeroToken
	{
		set
		{
			m_iGetHeroToken = value;
		}
		get
		{
			return m_iGetHeroToken;
		}
	}
	
	public int UseSpecialAttack
	{
		set
		{
			m_iUseSpecialAttack = value;
		}
		get
		{
			return m_iUseSpecialAttack;
		}
	}
	
	public int UseItem
	{
		set
		{
			m_iUseItem = value;
		}
		get
		{
			return m_iUseItem;
		}
	}

	public int HuntMinion
	{
		set
		{
			m_iHuntMinion = value;
		}
		get
		{
			return m_iHuntMinion;
		}
	}

	public int PlayCount
	{
		set
		{
			m_iPlayCount = value;
		}
		get
		{
			return m_iPlayCount;
		}
	}

	public int InviteFriends
	{
		set
		{
			m_iInviteFriends = value;
		}
		get
		{
			return m_iInviteFriends;
		}
	}

	public int TopScore
	{
		set
		{
			m_iTopScore = value;
		}
		get
		{
			return m_iTopScore;
		}
	}

	public int DailyMissionCount
	{
		set
		{
			m_iDailyMissionCount = value;
		}
		get
		{
			return m_iDailyMissionCount;
		}
	}

	public int DailyMissionCode
	{
		set
		{
			m_iDailyMissionCode = value;
		}
		get
		{
			return m_iDailyMissionCode;
		}
	}

	public string DailyMissionDate
	{
		set
		{
			m_strDailyMissionDate = value;
		}
		get
		{
			return m_strDailyMissionDate;
		}
	}

	/// <summary>
	/// Copies field by field through the properties. Every member is an int or an immutable string,
	/// so the copy shares no mutable state and later changes to either object leave the other
	/// untouched. A field added to this class must be added here and in the other Clone as well, or
	/// copies keep its default.
	/// </summary>
	public MissionInfo Clone()
	{
		MissionInfo clone = new MissionInfo();

		clone.Wid = Wid;
		clone.Distance = Distance;
		clone.DistanceJumpHero = DistanceJumpHero;
		clone.DistanceSmashHero = DistanceSmashHero;
		clone.DistanceFlyHero = DistanceFlyHero;
		clone.GetCoin = GetCoin;
		clone.GetSARecharger = GetSARecharger;
		clone.GetCoinBonus = GetCoinBonus;
		clone.GetHeroToken = GetHeroToken;
		clone.UseSpecialAttack = UseSpecialAttack;
		clone.UseItem = UseItem;
		clone.HuntMinion = HuntMinion;
		clone.PlayCount = PlayCount;
		clone.InviteFriends = InviteFriends;
		clone.TopScore = TopScore;
		clone.DailyMissionCount = DailyMissionCount;
		clone.DailyMissionCode = DailyMissionCode;
		// Assigning the string reference is enough for an independent copy because strings are
		// immutable.
		clone.DailyMissionDate = DailyMissionDate;

		return clone;
	}

	/// <summary>
	/// Builds the copy purely from _info, so the instance it is called on only serves as a handle
	/// and its own values are ignored. A null _info throws NullReferenceException at the first
	/// property read.
	/// </summary>
	public MissionInfo Clone(MissionInfo _info)
	{
		MissionInfo clone = new MissionInfo();

		clone.Wid = _info.Wid;
		clone.Distance = _info.Distance;
		clone.DistanceJumpHero = _info.DistanceJumpHero;
		clone.DistanceSmashHero = _info.DistanceSmashHero;
		clone.DistanceFlyHero = _info.DistanceFlyHero;
		clone.GetCoin = _info.GetCoin;
		clone.GetSARecharger = _info.GetSARecharger;
		clone.GetCoinBonus = _info.GetCoinBonus;
		clone.GetHeroToken = _info.GetHeroToken;
		clone.UseSpecialAttack = _info.UseSpecialAttack;
		clone.UseItem = _info.UseItem;
		clone.HuntMinion = _info.HuntMinion;
		clone.PlayCount = _info.PlayCount;
		clone.InviteFriends = _info.InviteFriends;
		clone.TopScore = _info.TopScore;
		clone.DailyMissionCount = _info.DailyMissionCount;
		clone.DailyMissionCode = _info.DailyMissionCode;
		clone.DailyMissionDate = _info.DailyMissionDate;

		return clone;
	}
}
