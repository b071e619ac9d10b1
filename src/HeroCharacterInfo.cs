/*
 * A mutable record of one hero character's per-player values, keyed elsewhere by HeroID. The list
 * classes store these objects and hand out either the shared instance or a copy made by Clone, so
 * edits to a clone never reach the stored record. IsAgentCharacter checks DataManager's character
 * data rather than any field here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroCharacterInfo : AInfo
{
	private CharacterType m_eHeroID;
	private int m_index;

	private int m_iPriceLevel;
	private int m_iSAGaugeCharge;
	private int m_iRunDeath;
	private int m_iKeepMagnetic;
	private int m_iKeepInvincible;
	private int m_iKeepHero;
	private int m_iMoreCoin;
	private int m_iSAGaugeHero;
	private int m_iObstacleSA;
	private int m_iMostCoin;
	private int m_iObstacleCoin;

	private string m_strRegDate;
	/// <summary>
	/// SetIndex in the list classes sets this to true, and Clone does not copy it.
	/// </summary>
	private bool m_isPurchased;		// 구매여부 
	
	private List<HeroCharacterMissionInfo> _missionInfos = new List<HeroCharacterMissionInfo>();

	public HeroCharacterInfo()
	{
	}

	public CharacterType HeroID
	{
		get { return m_eHeroID; }
		set { m_eHeroID = value; }
	}

	public int Index
	{
		get { return m_index; }
		set { m_index = value; }
	}

	public int PriceLevel {
		get { return m_iPriceLevel; }
		set { m_iPriceLevel = value; }
	}

	public int SAGaugeCharge {
		get { return m_iSAGaugeCharge; }
		set { m_iSAGaugeCharge = value; }
	}

	public int RunDeath {
		get { return m_iRunDeath; }
		set { m_iRunDeath = value; }
	}

	public int KeepMagnetic {
		get { return m_iKeepMagnetic; }
		set { m_iKeepMagnetic = value; }
	}

	public int KeepInvincible {
		get { return m_iKeepInvincible; }
		set { m_iKeepInvincible = value; }
	}

	public int KeepHero {
		get { return m_iKeepHero; }
		set { m_iKeepHero = value; }
	}

	public int MoreCoin {
		get { return m_iMoreCoin; }
		set { m_iMoreCoin = value; }
	}

	public int SAGaugeHero {
		get { return m_iSAGaugeHero; }
		set { m_iSAGaugeHero = value; }
	}

	public int ObstacleSA {
		get { return m_iObstacleSA; }
		set { m_iObstacleSA = value; }
	}

	public int MostCoin {
		get { return m_iMostCoin; }
		set { m_iMostCoin = value; }
	}

	public int ObstacleCoin {
		get { return m_iObstacleCoin; }
		set { m_iObstacleCoin = value; }
	}

	public string RegDate {
		get { return m_strRegDate; }
		set { m_strRegDate = value; }
	}

	public bool IsPurchased
	{
		get { return m_isPurchased; }
		set { m_isPurchased = value; }
	}
	
	public bool IsAgentCharacter()
	{
		// Returns false when DataManager has no data for HeroID. Otherwise it returns true only
		// when that data's HeroType is none.
		CharacterData data = DataManager.GetCharacterData(HeroID);
		if (data == null) return false;
		
		return data.HeroType == HeroType.none;
	}

    /// <summary>
    /// Copies from the argument, not from this instance, so callers use info.Clone(info). In the
    /// copy, IsPurchased stays false and the mission list is new and empty, while RegDate refers to
    /// the same string as the source.
    /// </summary>
    public HeroCharacterInfo Clone(HeroCharacterInfo _info)
    {
        return new HeroCharacterInfo()
        {
            HeroID = _info.HeroID,
            Index = _info.Index,
			PriceLevel = _info.PriceLevel,
			SAGaugeCharge = _info.SAGaugeCharge,
            RunDeath = _info.RunDeath,
			KeepMagnetic = _info.KeepMagnetic,

			KeepInvincible = _info.KeepInvincible,
            KeepHero = _info.KeepHero,
            MoreCoin = _info.MoreCoin,
			SAGaugeHero = _info.SAGaugeHero,
			ObstacleSA = _info.ObstacleSA,

			MostCoin = _info.MostCoin,
			ObstacleCoin = _info.ObstacleCoin,
			RegDate = _info.RegDate
        };
    }

    public override string ToString()
    {
		// Lists fourteen values for logging, leaving out IsPurchased and the missions.
		return string.Format("HeroID:{0},Index:{1}, PriceLevel:{2},SAGaugeCharge:{3},RunDeath:{4},KeepMagnetic:{5},KeepInvincible:{6},KeepHero:{7},MoreCoin:{8},SAGaugeHero:{9},ObstacleSA:{10},MostCoin:{11},ObstacleCoin:{12},RegDate:{13} ",
            HeroID, Index,PriceLevel,SAGaugeCharge,RunDeath,KeepMagnetic,KeepInvincible,KeepHero,MoreCoin,SAGaugeHero,ObstacleSA,MostCoin,ObstacleCoin,RegDate);
    }
}
