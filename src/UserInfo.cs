/*
 * Gathers one player's account fields, currencies, energy and counters together with the
 * per-player sub-lists for heroes, decks, items, stats and shields. Every sub-list is created with
 * the object and exposed through a getter-only property, so callers change the same instances in
 * place. MissionInfo is the one exception, since it can be replaced. Per-character trial counts
 * live in a dictionary that SetTrialCountInfo fills from a digit string and SetTrialCountValue
 * adjusts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserInfo : AInfo
{
	private int m_iWid;
	private string m_strProviderUid;
	private string m_strDeviceIdentifier;
	private string m_strNickName;
	private string m_strUserImgUrl;
	private int m_iBlocked;

	private DeviceInfo _deviceInfo = new DeviceInfo();
	private MissionInfo _missionInfo = new MissionInfo();
	private HeroListInfo _heroListInfo = new HeroListInfo();
	/// <summary>
	/// These lists are separate from _heroListInfo, so an entry added to one does not appear in
	/// another unless the same object is added to both.
	/// </summary>
	private MyUIHeroListInfoForLobby _myUIHeroListInfoForLobby = new MyUIHeroListInfoForLobby ();
	private MyUIHeroListInfoForStore _myUIHeroListInfoForStore = new MyUIHeroListInfoForStore();
	private MyUIShieldListInfoForLobby _myUIShieldListInfoForLobby = new MyUIShieldListInfoForLobby();
	/// <summary>
	/// DeckListInfo's constructor already creates empty jump, smash and fly decks.
	/// </summary>
	private DeckListInfo _deckListInfo = new DeckListInfo();
	private ItemListInfo _itemListInfo = new ItemListInfo();
	private StatListInfo _statListInfo = new StatListInfo();
	private ShieldCharacterListInfo _shieldCharacterListInfo = new ShieldCharacterListInfo();

	private int m_iGameMoney;
	private int m_iCash;

	private int m_iCurrentAgent;
	private int m_iChangeAgent;

	private int m_iPlayTimeLevel;
	private int m_iItemTimeLevel;
	private int m_iOreRateLevel;

	private int m_iAddEnergy;
	private int m_iHasEnergy;
	private int m_iMaxEnergy;
	private int m_iNextEnergySec;

	private string m_strRegDate;
	private int m_iGiftCount;
	private int m_iDailyCrystal;
	private int m_iWeeklyRankCheck;
	private int m_iDailyLoginCount;

	private int m_iInviteCount;
	private int m_iTodayInviteCount;

	/// <summary>
	/// Both display settings default to 1 until they are set.
	/// </summary>
	private int m_iDisplaySendenery = 1;
	private int m_iDisplayFrame = 1;

	/// <summary>
	/// Starts as an empty string rather than null, so reads before any assignment get a usable
	/// string.
	/// </summary>
	private string m_strFreeCoinEventMsg = string.Empty;

	/// <summary>
	/// Holds a trial count per CharacterType. Only types from CrewowiHM15 up to, but not including,
	/// Hero_Index_Max are ever written.
	/// </summary>
	private Dictionary<CharacterType, int> m_DicTrialType = new Dictionary<CharacterType, int>();

	public UserInfo()
	{
	}

	public int Wid
	{
		get { return m_iWid; }
		set { m_iWid = value; }
	}

	public string ProviderUid
	{
		get { return m_strProviderUid; }
		set { m_strProviderUid = value; }
	}

	public string DeviceIdentifier
	{
		get { return m_strDeviceIdentifier; }
		set { m_strDeviceIdentifier = value; }
	}

	public string NickName
	{
		get { return m_strNickName; }
		set { m_strNickName = value; }
	}

	public string UserImgUrl
	{
		get { return m_strUserImgUrl; }
		set { m_strUserImgUrl = value; }
	}

	public int Blocked
	{
		get { return m_iBlocked; }
		set { m_iBlocked = value; }
	}

	public int GameMoney
	{
		get { return m_iGameMoney; }
		set { m_iGameMoney = value; }
	}

	public int Cash
	{
		get { return m_iCash; }
		set { m_iCash = value; }
	}

	public int CurrentAgent
	{
		get { return m_iCurrentAgent; }
		set { m_iCurrentAgent = value; }
	}

	public int ChangeAgent
	{
		get { return m_iChangeAgent; }
		set { m_iChangeAgent = value; }
	}

	public int PlayTimeLevel
	{
		get { return m_iPlayTimeLevel; }
		set { m_iPlayTimeLevel = value; }
	}

	public int ItemTimeLevel
	{
		get { return m_iItemTimeLevel; }
		set { m_iItemTimeLevel = value; }
	}

	public int OreRateLevel
	{
		get { return m_iOreRateLevel; }
		set { m_iOreRateLevel = value; }
	}

	public int AddEnergy
	{
		get { return m_iAddEnergy; }
		set { m_iAddEnergy = value; }
	}

	public int HasEnergy
	{
		get { return m_iHasEnergy; }
		set { m_iHasEnergy = value; }
	}

	public int MaxEnergy
	{
		get { return m_iMaxEnergy; }
		set { m_iMaxEnergy = value; }
	}

	public int NextEnergySec
	{
		get { return m_iNextEnergySec; }
		set { m_iNextEnergySec = value; }
	}

	public string RegDate
	{
		get { return m_strRegDate; }
		set { m_strRegDate = value; }
	}

	public int GiftCount
	{
		get { return m_iGiftCount; }
		set { m_iGiftCount = value; }
	}

	public int DailyCrystal
	{
		get { return m_iDailyCrystal; }
		set { m_iDailyCrystal = value; }
	}

	public int WeeklyRankCheck
	{
		get { return m_iWeeklyRankCheck; }
		set { m_iWeeklyRankCheck = value; }
	}

	public int DailyLoginCount
	{
		get { return m_iDailyLoginCount; }
		set { m_iDailyLoginCount = value; }
	}
    
    public String FreeCoinEventMsg
    {
        get { return m_strFreeCoinEventMsg; }
        set { m_strFreeCoinEventMsg = value; }
    }

	public int DisplaySendenery
	{
		get { return m_iDisplaySendenery; }
		set { m_iDisplaySendenery = value; }
	}

	public int DisplayFrame
	{
		get { return m_iDisplayFrame; }
		set { m_iDisplayFrame = value; }
	}

	public int InviteCount {
		get { return m_iInviteCount; }
		set { m_iInviteCount = value; }
	}

	public int TodayInviteCount {
		get { return m_iTodayInviteCount; }
		set { m_iTodayInviteCount = value; }
	}

	public void SetTrialCountInfo( String strTrialCount )
	{
		// A null or empty string returns early and keeps the existing counts.
		if( strTrialCount == null || strTrialCount.Length == 0 ) 
			return;

		// Cleared before refilling so that the dictionary reflects only this string.
		m_DicTrialType.Clear();

		int iIndex = 0;
		// Reads one character per type in enum order and parses each as a single digit. For
		// example, with three types, "205" stores 2, 0 and 5. A non-digit throws FormatException,
		// and extra characters are ignored. A string that is too short throws
		// IndexOutOfRangeException after part of the dictionary has been filled.
		for( int i = (int)CharacterType.CrewowiHM15; i <(int) CharacterType.Hero_Index_Max; i++ )
		{
			String strValue = strTrialCount[iIndex].ToString();
			int iValue = int.Parse( strValue );

			m_DicTrialType[(CharacterType)i] = iValue;

			iIndex++;
		}
	}

	public bool IsTrialMax()
	{
		// True only when every stored value equals 5. An empty dictionary also gives true.
		foreach( int iValue in m_DicTrialType.Values ) 
		{
			if( iValue != 5 )
				return false;
		}
		return true;
	}

	public int GetTrialValue( CharacterType eCharType )
	{
		// Types with no stored count read as 0.
		if( m_DicTrialType.ContainsKey( eCharType ) == false ) 
			return 0;

		return m_DicTrialType[eCharType];
	}

	public void SetTrialCountValue( CharacterType eCharType, int iValue )
	{
		// Types outside the trial range are ignored, so the dictionary never gains other keys.
		if( (int)eCharType < (int)CharacterType.CrewowiHM15 || (int)eCharType >= (int) CharacterType.Hero_Index_Max )
			return;

		m_DicTrialType[eCharType] = iValue;
	}
	
	public DeviceInfo DeviceInfo
	{
		get { return _deviceInfo; }
	}
	
	public MissionInfo MissionInfo
	{
		get { return _missionInfo; }
		// MissionInfo is the only sub-object with a setter, so callers may replace the whole
		// object.
		set { _missionInfo = value; }
	}
	
	public HeroListInfo HeroListInfo
	{
		get { return _heroListInfo; }
	}

	public MyUIHeroListInfoForLobby MyUIHeroListInfoForLobby
	{
		get { return _myUIHeroListInfoForLobby; }
	}

	public MyUIHeroListInfoForStore MyUIHeroListInfoForStore
	{
		get { return _myUIHeroListInfoForStore; }
	}

	public MyUIShieldListInfoForLobby MyUIShieldListInfoForLobby
	{
		get { return _myUIShieldListInfoForLobby; }
	}

	public DeckListInfo DeckListInfo
	{
		get { return _deckListInfo; }
	}
	
	public ItemListInfo ItemListInfo
	{
		get { return _itemListInfo; }
	}
	
	public StatListInfo StatListInfo
	{
		get { return _statListInfo; }
	}
	
	public ShieldCharacterListInfo ShieldCharacterListInfo
	{
		get { return _shieldCharacterListInfo; }
	}
}
