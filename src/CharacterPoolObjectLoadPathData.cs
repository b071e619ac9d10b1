/*
 * A serializable inspector entry that pairs a character type with its pool load-path entries. The
 * enumerator is non-generic, so callers must cast each item.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterPoolObjectLoadPathData
{
	[SerializeField] CharacterType _characterType;
	[SerializeField] MyPoolManager2.LoadPathData[] _loadPathDatas;

	public CharacterType CharacterType 
	{
		get
		{
			return _characterType;
		}
	}

	public IEnumerator GetLoadPathDataEnumerator ()
	{
		return _loadPathDatas.GetEnumerator ();
	}
}
