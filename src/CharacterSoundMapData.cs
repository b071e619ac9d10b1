/*
 * Maps sound keys to sound names for one CharacterType, which is the row's lookup key.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSoundMapData : SingleKeyData 
{
	private CharacterType _ID;
	private Dictionary<string, string> _soundNameDic;
	
	public CharacterSoundMapData(CharacterType ID, Dictionary<string, string> soundNameDic)
	{
		_ID = ID;
		_soundNameDic = soundNameDic;
	}
	
	public CharacterType ID
	{
		get
		{
            return _ID;
		}
	}
	
	/// <summary>
	/// Returns null for an unknown key. Matching is case-sensitive, and a null soundKey throws
	/// ArgumentNullException.
	/// </summary>
	public string GetSoundName(string soundKey)
	{
		string result = null;
		_soundNameDic.TryGetValue(soundKey, out result);
		return result;
	}
	
	public override object GetKey ()
	{
		return _ID;
	}
}
