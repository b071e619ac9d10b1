/*
 * Holds one StatInfo per CharacterStatType in a dictionary keyed by the stat's own type. Lookups
 * log an error and return null for a missing type, and adding a second StatInfo of the same type
 * throws ArgumentException from Dictionary.Add.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatListInfo : AInfo
{
	private Dictionary<CharacterStatType, StatInfo > _statInfoDic = new Dictionary<CharacterStatType, StatInfo>();
	
    public StatListInfo()
    {
    }
    
    public StatInfo GetStatInfo(CharacterStatType characterStatType)
    {
        StatInfo ret = null;
        _statInfoDic.TryGetValue(characterStatType, out ret);
        if (ret == null) LogManager.LogError("StatListInfo.GetStatInfo cannot find statInfo. characterStatType : " + characterStatType);
        return ret;
    }

	/// <summary>
	/// The enumerator yields KeyValuePair entries of type and StatInfo.
	/// </summary>
	public IEnumerator GetStatInfoDicEnumerator()
	{
		return _statInfoDic.GetEnumerator();
	}
	
	public void ClearStatInfoDic()
	{
		_statInfoDic.Clear();
	}
	
	public void AddStatInfo(StatInfo statInfo)
	{
		_statInfoDic.Add(statInfo.CharacterStatType, statInfo);
	}

}
