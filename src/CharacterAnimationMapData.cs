/*
 * Maps one animation type name to the animation name that each CharacterType uses. The type name
 * string is the row's key.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterAnimationMapData : SingleKeyData 
{
	private string _AnimationType;
	private Dictionary<CharacterType, string> _animationNameDic;
	
	public CharacterAnimationMapData(string AnimationType, Dictionary<CharacterType, string> animationNameDic)
	{
		_AnimationType = AnimationType;
		_animationNameDic = animationNameDic;
	}
	
	public string AnimationType
	{
		get
		{
			return _AnimationType;
		}
	}
	
	/// <summary>
	/// Returns null when the character has no entry, because TryGetValue leaves the out value at
	/// its default.
	/// </summary>
	public string GetAnimationName(CharacterType characterType)
	{
		string result = null;
		_animationNameDic.TryGetValue(characterType, out result);
		return result;
	}
	
	public override object GetKey ()
	{
		return _AnimationType;
	}
}
