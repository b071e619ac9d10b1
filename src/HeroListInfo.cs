/*
 * Keeps the player's HeroCharacterInfo records in a dictionary keyed by each record's HeroID at
 * the time it is added. Callers clear and refill it, then look records up by CharacterType. A
 * missing key is logged and yields null instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroListInfo : AInfo
{
	private Dictionary<CharacterType, HeroCharacterInfo> _heroCharacterInfoDic = new Dictionary<CharacterType, HeroCharacterInfo>();
	
	public HeroListInfo()
	{
	}
	
	public void ClearHeroCharacterInfoDic()
	{
		_heroCharacterInfoDic.Clear();
	}
	
	public void AddHeroCharacterInfo(HeroCharacterInfo info)
	{
		// Dictionary.Add throws ArgumentException if a record with the same HeroID is already
		// present, so a refill needs ClearHeroCharacterInfoDic first.
		_heroCharacterInfoDic.Add(info.HeroID, info);
	}

	public bool IsHeroCharacterInfo(CharacterType characterType)
	{
		if( _heroCharacterInfoDic.ContainsKey( characterType ) )
		{
			return true;
		}

		return false;
	}

    public void SetIndex(int _index, CharacterType characterType)
    {
        HeroCharacterInfo info = null;
        _heroCharacterInfoDic.TryGetValue(characterType, out info);

        // Does nothing for an unknown type. Otherwise it sets the stored record's index and also
        // marks it purchased.
        if (info != null)
        {
            info.Index = _index;
			info.IsPurchased = true;
        }
    }

	public HeroCharacterInfo GetHeroCharacterInfo(CharacterType characterType)
	{
		HeroCharacterInfo info = null;
		_heroCharacterInfoDic.TryGetValue(characterType, out info);
		
		if (info == null)
		{
			LogManager.LogError("HeroCharacterInfo is not found. CharacterType : " + characterType);
		}
		
		return info;
	}

    public HeroCharacterInfo GetHeroCharacterInfoClone(CharacterType characterType)
    {
        HeroCharacterInfo info = null;
		_heroCharacterInfoDic.TryGetValue(characterType, out info);

        if (info == null)
        {
            LogManager.LogError("HeroCharacterInfo is not found. CharacterType : " + characterType);
        }

		// The copy is separate from the stored record. A missing type logs both errors and returns
		// null.
		HeroCharacterInfo copy = info != null ? info.Clone(info) : null;
        
		if (copy == null)
        {
            LogManager.LogError("Clone is not found. CharacterType : " + characterType);
        }
			

        return copy;
    }

	public IEnumerator GetHeroCharacterInfoDicEnumerator()
    {
        return _heroCharacterInfoDic.GetEnumerator();
    }
}
