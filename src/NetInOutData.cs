/// <summary>
/// Defines plain data holders for server calls, mostly bare public fields, with In_ and Out_
/// prefixed values sitting side by side in some of them. NetInOutData creates one instance of each
/// holder when it is constructed and returns that same instance from each accessor. Because the
/// accessors hand out the shared object rather than a copy, values written by one caller stay
/// visible to every later caller until they are overwritten. A caller must therefore fill every
/// field it relies on before use. None of these classes validate, convert or reset their values.
/// </summary>
public class NetGetMember
{
	public int Update; //	회원DB Update여부
	public int ErrorCode; //	0:신규회원/1:회원정보수신/-1:수신실패/-8:Extra파라메터에러/-99:서버에러
}

public class NetGetGameUser
{
	public int LoginState; // 1 : 신규회원 , 2 : 가입 완료된 회원
}

public class NetEnergyInfo
{
	public int AddEnergy; //	정상완료시 회복된 Energy 리턴
	public int HasEnergy; // 최신 보유코인
	public int MaxEnergy; //  최대 에너지량
	public int NextEnergy; //	다음 에너지 충전시간
	public int GiftCount; //  남은 선물해줄 수 있는 횟수
}

public class NetChangeAgentInfo
{
	public int In_HeroID;
	public int Out_HeroID;
}

/// <summary>
/// FriendWids is a single string. Any joining of several ids into it is left to the caller, and
/// NetDelFriendInfo uses the same shape.
/// </summary>
public class NetAddFriendInfo
{
	public string FriendWids;
}

public class NetDelFriendInfo
{
	public string FriendWids;
}

public class NetBuyGoodsInfo
{
	/// <summary>
	/// In_ and Out_ values live on one object, so a reused instance still carries the previous Out_
	/// values while the next In_ values are being filled.
	/// </summary>
	public string In_Kid;
	public int In_GoodsIndex;
	public int In_ExtraVal;
	public string In_EncryptKey;
	public int Out_GoodsIndex;
	public GoodsType Out_GoodsType; // 1 : Game Money, 2 : Item, 3 : Energy
	public int Out_GameBalance;
	public int Out_Balance;
	public string Out_ErrorMsg;
}

public class NetSendEnergyInfo
{
	public int ReceiveWid;
	public string EncryptKey;
}

public class NetSetGiftDenyInfo
{
	public int DenyState;
}

public class NetAcceptGiftInfo
{
	public int Sequence;
}

public class NetInviteInfo
{
	public string Kid;
	public int InviteCount;
	public int RewardHid;
}

public class NetRequestGiftInfo
{
	public int ReceiveWid;
	public string EncryptKey;
}

public class NetSendGiftInfo
{
	public int ReceiveWid;
	public int GoodsIndex;
	public string EncryptKey;
}

public class NetUpdateUserImgInfo
{
	public string ImgUrl;
	public string NewImgUrl;
}

public class NetUpdateUserNickInfo
{
	public string NickName;
	public string NewNickName;
}

public class NetGetFriendsMemberInfo
{
	public string FriendKids;
}

public class NetRechargeInfo
{
	public int GoodsIndex;
	public string PGGoodsCode;
	public string GoodsName;
	public int PayMoney;
	public int ChargeMoney;
}

public class NetCheckRechargeInfo
{
	public int In_ProductID;
	public string In_EncryptKey;
	public string In_GoogleKey; //INAPP로 사용하면 GoogleKey, OASIS 사용하면 MidForwardKey
	public string Out_ErrorMsg;
	public int Out_Sid;
	public string Out_GoogleKey; //Out_ErrorMsg가 502일 때는 Out_GoogleKey가 Transaction ID 일 수 있음
}

public class NetRecharge
{
	public int In_Sid;
	public int In_ChargeMoney; // In_Sid가 -1일때는, 검증이 끝나고 넘어옴
	public float In_PayMoney;
	public string In_EncryptKey; // SHA256(CurrDT hhmmss + KID + IntChargeMoney)
	public string In_RecvPGOrderID;
	private string m_strRecvPGProductID;	
	public string In_RecvPGBuyTime;
	public string In_OriginalJSon;
	public string In_Signature;
	public string Out_ErrorMsg; //	0:충전성공/-1:계정불일치/-2:EncryKey불일치/-3:CodeNoDB부재/-4:구매기록없음
	public int Out_Balance;

	/// <summary>
	/// This is the only member of NetRecharge backed by a private field. It reads and writes
	/// exactly like the neighbouring public fields.
	/// </summary>
	public string In_RecvPGProductID
	{
		set
		{
			m_strRecvPGProductID = value;
		}
		get
		{
			return m_strRecvPGProductID;
		}
	}
}

public class NetGameStartInfo
{
	public string PowerUpKitList; // "1|2", "1|2|3"
}

public class NetGameEndInfo
{
	public int Wid;												//유저 아이디
	public int Distance;									//이동거리
	public int GetCoinCount;							//획득코인
	public int GetGoldCount;							//얻은 코인
	public int GetHeroCoinCount;					//획득한 히어로 코인
	public int GetUniqueHeroCoinCount;		//획득한 궁극의 히어로 코인
	public int UseSpecialAttackCount;			//특수공격 사용횟수 (지원받은 플레이어 공격 포함)
	public int DistanceJump;							//달리기 영웅 이동거리
	public int UseItem;										//아이템 사용횟수
	public int HuntMinion;								//몬스터 사냥횟수
	public int JumpMinion;								//밟은 몬스터
	public int DistanceSmash;							//돌진 영웅 이동거리
	public int DistanceFly;								//비행 영웅 이동거리
	public int GetSpecialAttackRechargeCount;//기술 회복 아이템 획득
	public int GetCoinBonus;							//보물아이템 획득
	public int DailyMissionClear;					//데일리 미션 성공 여부
	public int Score;                                             // 획득 점수
	/// <summary>
	/// Kept as a string, unlike the surrounding int counters, so the caller must supply its text
	/// form.
	/// </summary>
	public string TrialCount;                                     //주간 랭킹전 참여 기회 수 1회 / 0회
    public string EncryptKey;									//Hashing 암호화
	public int OTP;												// 일회용 비밀키 난수 입력 값
	public int PlayTime;										// 실제 플레이 시간	
    public int DailyMissionCount;                               // 데일리 미션 수
    public int ItemNumber; // 차감할 아이템번호 0:무아이템/1:자석/2:코인/3:별가루또는엔혹/4:회복포션
    public int Amount; // 차감할 아이템 수량
    public int GoldBalance;
}

public class NetSendBoast
{
	public int sendUserID;	  // 보낸 사용자 아이디
	public int receiveUserID; // 받은 사용자 아이디
	public int itemIndex;     // 아이템 종류 (1 : 날개 , 2 : 부스터)
	public string encriptKey;
}

public class NetCheckCoupon
{
    public int iWid;
    public string couponSerial;
    public string encriptKey;

    // Response
    public int Cristal_balace;
}

public class NetTgEventReward
{
    /// <summary>
    /// These three fields are explicitly zeroed, which matches the int default that the other
    /// holders here rely on implicitly.
    /// </summary>
    public int iWid = 0;//	회원 wid
    public int iSid = 0;//	tg event sid
    public int iHid = 0;//	hero id
}

public class NetSchedulePush
{
	public int d;      // 전송 대상 (0: 전체 / 1: IOS / 2: Android)
	public string u;   // wids
    public int s; // 전송 성공 여부
    public string t; // push send time
}

/// <summary>
/// The fields are private and never reassigned after their initializers, so every accessor returns
/// the same non-null object for the lifetime of this instance.
/// </summary>
public class NetInOutData
{
	private NetGetMember m_NetGetMember = new NetGetMember();
	private NetGetGameUser m_NetGetGameUser = new NetGetGameUser();
	private NetEnergyInfo m_NetEnergyInfo = new NetEnergyInfo();
	private NetChangeAgentInfo m_NetChangeAgentInfo = new NetChangeAgentInfo();
	private NetAddFriendInfo m_NetAddFriendInfo = new NetAddFriendInfo();
	private NetDelFriendInfo m_NetDelFriendInfo = new NetDelFriendInfo();
	private NetBuyGoodsInfo m_NetBuyGoodsInfo = new NetBuyGoodsInfo();
	private NetSendEnergyInfo m_NetSendEnergyInfo = new NetSendEnergyInfo();
	private NetSetGiftDenyInfo m_NetSetGiftDenyInfo = new NetSetGiftDenyInfo();
	private NetAcceptGiftInfo m_NetAcceptGiftInfo = new NetAcceptGiftInfo();
	private NetInviteInfo m_NetInviteInfo = new NetInviteInfo();
	private NetRequestGiftInfo m_NetRequestGiftInfo = new NetRequestGiftInfo();
	private NetSendGiftInfo m_NetSendGiftInfo = new NetSendGiftInfo();
	private NetUpdateUserImgInfo m_NetUpdateUserImgInfo = new NetUpdateUserImgInfo();
	private NetUpdateUserNickInfo m_NetUpdateUserNickInfo = new NetUpdateUserNickInfo();
	private NetGetFriendsMemberInfo m_NetGetFriendsMemberInfo = new NetGetFriendsMemberInfo();
	private NetCheckRechargeInfo m_NetCheckRechargeInfo = new NetCheckRechargeInfo();
	private NetRecharge m_NetRecharge = new NetRecharge();
	private NetSendBoast m_NetSendBoast = new NetSendBoast();
    private NetCheckCoupon m_NetCheckCoupon    = new NetCheckCoupon();
    private NetGameStartInfo m_NetGameStartInfo = new NetGameStartInfo();
	private NetGameEndInfo m_NetGameEndInfo = new NetGameEndInfo();
    private NetTgEventReward m_NetTgEventReward = new NetTgEventReward();
	private NetSchedulePush m_NetSchedulePush = new NetSchedulePush();

	/// <summary>
	/// Field initializers run before this empty body, so every holder already exists when
	/// construction finishes.
	/// </summary>
	public NetInOutData()
	{
	}
	
	/// <summary>
	/// Returns the live shared holder. Changing its fields changes what every later GetMember()
	/// call sees.
	/// </summary>
	public NetGetMember GetMember ()
	{
		return m_NetGetMember;
	}

	public NetGetGameUser GetGameUser ()
	{
		return m_NetGetGameUser;
	}

	public NetEnergyInfo EnergyInfo ()
	{
		return m_NetEnergyInfo;
	}
	
	public NetChangeAgentInfo ChangeAgentInfo ()
	{
		return m_NetChangeAgentInfo;
	}
	
	public NetAddFriendInfo AddFriendInfo ()
	{
		return m_NetAddFriendInfo;
	}
	
	public NetDelFriendInfo DelFriendInfo ()
	{
		return m_NetDelFriendInfo;
	}
	
	public NetBuyGoodsInfo BuyGoodsInfo ()
	{
		return m_NetBuyGoodsInfo;
	}
	
	public NetSendEnergyInfo SendEnergyInfo ()
	{
		return m_NetSendEnergyInfo;
	}

	public NetSetGiftDenyInfo SetGiftDenyInfo ()
	{
		return m_NetSetGiftDenyInfo;
	}

	public NetAcceptGiftInfo AcceptGiftInfo()
	{
		return m_NetAcceptGiftInfo;
	}
	
	public NetInviteInfo InviteInfo ()
	{
		return m_NetInviteInfo;
	}
	
	public NetRequestGiftInfo RequestGiftInfo ()
	{
		return m_NetRequestGiftInfo;
	}

	public NetSendGiftInfo SendGiftInfo ()
	{
		return m_NetSendGiftInfo;
	}

	public NetUpdateUserImgInfo UpdateUserImgInfo()
	{
		return m_NetUpdateUserImgInfo;
	}

	public NetUpdateUserNickInfo UpdateUserNickInfo()
	{
		return m_NetUpdateUserNickInfo;
	}

	public NetGetFriendsMemberInfo GetFriendsMemberInfo()
	{
		return m_NetGetFriendsMemberInfo;
	}

	public NetCheckRechargeInfo CheckRechargeInfo()
	{
		return m_NetCheckRechargeInfo;
	}
	
	/// <summary>
	/// Same shared-instance pattern. Purchase values written for one recharge stay in this object
	/// until overwritten, so In_ fields left unset carry over from the previous call.
	/// </summary>
	public NetRecharge Recharge ()
	{
		return m_NetRecharge;
	}

	public NetGameStartInfo GameStartInfo()
	{
		return m_NetGameStartInfo;
	}
	
	/// <summary>
	/// Game-end counters also persist between games in the shared holder. Any counter a round does
	/// not set keeps the prior round's value.
	/// </summary>
	public NetGameEndInfo GameEndInfo()
	{
		return m_NetGameEndInfo;
	}

	public NetSendBoast SendBoast()
	{
		return m_NetSendBoast;
	}

	public NetCheckCoupon CheckCoupon()
	{
	   return m_NetCheckCoupon; 
	}

    public NetTgEventReward TgEventReward()
    {
        return m_NetTgEventReward;
    }

	/// <summary>
	/// The same pattern applies to each payload type: a new one needs a field initializer above and
	/// an accessor like these.
	/// </summary>
	public NetSchedulePush SchedulePush()
	{
		return m_NetSchedulePush;
	}
}
