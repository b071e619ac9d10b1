/*
 * A separate per-screen store of HeroCharacterInfo records keyed by HeroID. It has the same
 * lookup, index and clone behavior as HeroListInfo, plus in-place replacement. Its dictionary is
 * independent, so records added here do not appear in other lists unless the same object is added
 * to both.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MyUIHeroListInfoForLobby : AInfo
{
	private Dictionary<CharacterType, HeroCharacterInfo> _heroCharacterInfoDic = new Dictionary<CharacterType, HeroCharacterInfo>();
	
	public MyUIHeroListInfoForLobby()
	{
	}
	
	public void ClearHeroCharacterInfoDic()
	{
		_heroCharacterInfoDic.Clear();
	}
	
	public void AddHeroCharacterInfo(HeroCharacterInfo info)
	{
		// Throws on a duplicate HeroID, whereas ChanageCharacterInfo overwrites instead.
		_heroCharacterInfoDic.Add(info.HeroID, info);
	}

	public void ChanageCharacterInfo(HeroCharacterInfo info)
	{
		// Removing first lets the following Add succeed whether or not the HeroID was present.
		_heroCharacterInfoDic.Remove(info.HeroID);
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
		
		if (info != null)
		{
			// Setting an index also marks the record purchased, and unknown types are skipped.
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
		
		// Callers get a separate copy, so editing it leaves the stored record unchanged.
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
