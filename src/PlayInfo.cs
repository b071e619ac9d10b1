/*
 * Holds the running counters of one play: scores, distance, kill and item counts, obtained heroes,
 * combo and special attack gauge. Most counters sit inside EncriptInteger and are reached through
 * int properties, while Score and Distance are exposed as floats and truncated on write. Coin
 * groups are tracked by id in a dictionary whose counter objects are taken from a 100-object pool
 * and returned to it. The combo count and the gauge are clamped in their setters, which other code
 * relies on for exact comparisons.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayInfo
{
    private EncriptInteger _minionDeathCount = new EncriptInteger(0);
    /// <summary>
    /// Indexed by the CharacterType value cast to int, so that value must be below 40.
    /// </summary>
    private int[] _minionHeroDeathCount = new int[40];
    private StateInputType _deathStateInputType;
    private bool _isBeAttackedByMinion = false;
    private int _minionJumpDeathCount;
    private int _coinGroupComboCount;

    private EncriptInteger _specialAttackCount = new EncriptInteger(0);
    private EncriptInteger _contentsScoreInvincibleCount = new EncriptInteger(0);
    private EncriptInteger _contentsScoreMagneticCount = new EncriptInteger(0);
    private EncriptInteger _contentsScoreRechargerCount = new EncriptInteger(0);
    private List<CharacterType> _obtainedHeroList = new List<CharacterType>();
    private EncriptInteger _score = new EncriptInteger(0);
    private EncriptInteger _distance = new EncriptInteger(0);

    private float _specialAttackGauge;
    private Dictionary<int, IntObject> _coinGroupDic = new Dictionary<int, IntObject>();
    private List<IntObject> _intObjectPool = new List<IntObject>();
    private EncriptInteger _coinGroupObtainCount = new EncriptInteger(0);

    /// <summary>
    /// The pool is filled once; coin groups draw from it and give objects back when they finish.
    /// </summary>
    public PlayInfo()
    {
        for (int i = 0; i < 100; i++)
        {
            this._intObjectPool.Add(new IntObject());
        }
    }

    public StateInputType DeathStateInputType
    {
        get
        {
            return this._deathStateInputType;
        }
        set
        {
            this._deathStateInputType = value;
        }
    }

    public bool IsBeAttackedByMinion
    {
        get
        {
            return this._isBeAttackedByMinion;
        }
        set
        {
            this._isBeAttackedByMinion = value;
        }
    }


    public int MinionDeathCount
    {
        get
        {
            return this._minionDeathCount.Get();
        }
        set
        {
            this._minionDeathCount.Set(value);
        }
    }
    
    public int MinionJumpDeathCount
    {
        get
        {
            return this._minionJumpDeathCount;
        }
        set
        {
            this._minionJumpDeathCount = value;
        }
    }
    
    public void LogMinionHeroDead(CharacterType characterID)
    {
        ++this._minionHeroDeathCount[(int)characterID];
    }
    
    public int GetMinionHeroDead(CharacterType characterID)
    {
        return this._minionHeroDeathCount[(int)characterID];
    }
    
    public void ResetMinionHeroDead()
    {
        for (int i = 0; i < 40; ++i)
        {
            this._minionHeroDeathCount[i] = 0;
        }
    }
    
    public int SpecialAttackCount
    {
        get
        {
            return this._specialAttackCount.Get();
        }
        set
        {
            this._specialAttackCount.Set(value);
        }
    }
    
    public int ContentsScoreInvincibleCount
    {
        get
        {
            return this._contentsScoreInvincibleCount.Get();
        }
        set
        {
            this._contentsScoreInvincibleCount.Set(value);
        }
    }
    
    public int ContentsScoreMagneticCount
    {
        get
        {
            return this._contentsScoreMagneticCount.Get();
        }
        set
        {
            this._contentsScoreMagneticCount.Set(value);
        }
    }
    
    public int ContentsScoreRechargerCount
    {
        get
        {
            return this._contentsScoreRechargerCount.Get();
        }
        set
        {
            this._contentsScoreRechargerCount.Set(value);
        }
    }
    
    public CharacterType[] GetObtainedHeros()
    {
        return this._obtainedHeroList.ToArray();
    }
    
    public void AddObtainedHero(CharacterType characterType)
    {
        this._obtainedHeroList.Add(characterType);
    }
	
	public int CoinGroupComboCount
	{
		get
		{
			return this._coinGroupComboCount;
		}
		// Clamped to the range 0 to Common.CoinGroupComboMax; e.g. a value past the max stores the
		// max.
		set
		{
			this._coinGroupComboCount = value;
			if (this._coinGroupComboCount < 0)
			{
				this._coinGroupComboCount = 0;
			}
			else if (this._coinGroupComboCount > Common.CoinGroupComboMax)
			{
				this._coinGroupComboCount = Common.CoinGroupComboMax;
			}
		}
	}

	/// <summary>
	/// A zero combo returns 0 without a table lookup; otherwise the table bonus is read as a
	/// percentage, e.g. 25 gives 0.25.
	/// </summary>
	public float GetComboBonusRate()
	{
		if (this._coinGroupComboCount == 0)
		{
			return 0.0f;
		}
		CoinComboData comboData = DataManager.GetCoinComboData(this._coinGroupComboCount);
		return (float)comboData.Bonus / 100.0f;
	}
    
    public float SpecialAttackGauge
    {
        get
        {
            return this._specialAttackGauge;
        }
        // Clamped to the range 0 to 1, so overfilling stores exactly 1.0, which
        // IsFullSpecialAttackGauge and the UI check depend on.
        set
        {
            this._specialAttackGauge = value;
            if (this._specialAttackGauge < 0.0f)
            {
                this._specialAttackGauge = 0.0f;
            }
            else if (this._specialAttackGauge > 1.0f)
            {
                this._specialAttackGauge = 1.0f;
            }
        }
    }
    
    public bool IsFullSpecialAttackGauge()
    {
        if (this._specialAttackGauge == 1.0f)
		{
			return true;
		}
		return false;
    }

    public float Score
    {
        get
        {
            return this._score.Get();
        }
        // Fractions are dropped on write; e.g. setting 12.9 stores 12, and so does the Distance
        // setter.
        set
        {
            this._score.Set((int)value);
        }
    }
    
    public float Distance
    {
        get
        {
            return this._distance.Get();
        }
        set
        {
            this._distance.Set((int)value);
        }
    }

    /// <summary>
    /// Gives every live counter back to the pool before clearing the map, so no pooled objects are
    /// lost.
    /// </summary>
    public void ResetCoinGroupInfo()
    {
        foreach (int key in this._coinGroupDic.Keys)
        {
            IntObject obj = this._coinGroupDic[key];
            this.ReturnIntObject(obj);
        }
        this._coinGroupDic.Clear();
    }

    /// <summary>
    /// Takes the front of the pool and returns null when all 100 objects are in use.
    /// </summary>
    private IntObject GetIntObject()
    {
        if (this._intObjectPool.Count > 0)
        {
            IntObject obj = this._intObjectPool[0];
            this._intObjectPool.RemoveAt(0);
            return obj;
        }
        return null;
    }

    private void ReturnIntObject(IntObject obj)
    {
        obj.Value = 0;
        this._intObjectPool.Add(obj);
    }

    /// <summary>
    /// Counts the coins seen for a group id, starting a pooled counter on first use; e.g. three
    /// calls with id 7 return 1, 2, 3.
    /// </summary>
    public int AddCoinGroup(int groupId)
    {
        IntObject obj = null;
        this._coinGroupDic.TryGetValue(groupId, out obj);

        if (obj == null)
        {
            obj = this.GetIntObject();
            this._coinGroupDic.Add(groupId, obj);
        }
        ++obj.Value;

        return obj.Value;
    }

    /// <summary>
    /// Decrements a group's counter; when it reaches zero, the group is removed and the counter
    /// returned to the pool. An unknown id returns 0.
    /// </summary>
    public int SubCoinGroup(int groupId)
    {
        IntObject obj = null;
        this._coinGroupDic.TryGetValue(groupId, out obj);
        if (obj == null)
        {
            return 0;
        }
        --obj.Value;
        if (0 >= obj.Value) // 그룹 모두 먹었따.
        {
            this._coinGroupDic.Remove(groupId);
            this.ReturnIntObject(obj);
            return 0;
        }
        return obj.Value;
    }

    /// <summary>
    /// Drops a group whatever its count and returns its counter to the pool; an unknown id does
    /// nothing.
    /// </summary>
    public void RemoveCoinGroup(int groupId)
    {
        IntObject obj = null;
        this._coinGroupDic.TryGetValue(groupId, out obj);
        if (obj == null)
        {
            return;
        }
        this._coinGroupDic.Remove(groupId);
        this.ReturnIntObject(obj);
    }
    
    public int CoinGroupObtainCount
    {
        get
        {
            return this._coinGroupObtainCount.Get();
        }
        set
        {
            this._coinGroupObtainCount.Set(value);
        }
    }
}
