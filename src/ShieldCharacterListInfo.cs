/*
 * Stores one ShieldCharacterInfo per CharacterType for the player. The list is cleared and
 * refilled through the Add method, and a lookup of an absent type logs an error and returns null.
 */
using System.Collections;
using System.Collections.Generic;

public class ShieldCharacterListInfo : AInfo
{
	private Dictionary<CharacterType, ShieldCharacterInfo> _shieldCharacterInfoDic = new Dictionary<CharacterType, ShieldCharacterInfo>();
	
	public ShieldCharacterListInfo()
	{
	}
	
	public ShieldCharacterInfo GetShieldCharacterInfo(CharacterType characterType)
	{
		ShieldCharacterInfo shieldCharacterInfo = null;
		_shieldCharacterInfoDic.TryGetValue(characterType, out shieldCharacterInfo);
		
		if (shieldCharacterInfo == null)
		{
			LogManager.LogError("ShieldCharacterListInfo.GetShieldCharacterInfo cannot find shieldCharacterInfo. characterType : " + characterType);
		}
		
		return shieldCharacterInfo;
	}
	
	public IEnumerator GetShieldCharacterInfoDicEnumerator()
	{
		// Yields KeyValuePair<CharacterType, ShieldCharacterInfo> entries.
		return _shieldCharacterInfoDic.GetEnumerator();
	}

	public void ClearShieldCharacterInfoDic()
	{
		_shieldCharacterInfoDic.Clear();
	}
	
	public void AddShieldCharacterInfo(ShieldCharacterInfo shieldCharacterInfo)
	{
		// Dictionary.Add throws ArgumentException on a repeated CharacterType, so clear the list
		// before refilling it.
		_shieldCharacterInfoDic.Add(shieldCharacterInfo.CharacterType, shieldCharacterInfo);
	}
}
