/*
 * Builds one Character per requested type, keeps them by type under this object's transform, and
 * tracks which one is current. Init is a coroutine that adds one character per frame, then sets
 * IsInitComplete and starts a loop that, once a second, gives every stored character the map level
 * at the screen's left edge as its speed level. Characters start disabled, and ChangeCharacter
 * enables the one it picks and makes it current.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UserData;

public class PlayCharacterManager : MonoBehaviour {

	Dictionary<CharacterType, Character> _characterDic = new Dictionary<CharacterType, Character>();
	Character _currCharacter;
	bool	  _isInitComplete = false;

	public Character CurrCharacter{get{return _currCharacter;}}

	public Character[] GetCharacters ()
	{
		Character[] characters = new Character[_characterDic.Count];
		// The array is a fresh copy in the dictionary's enumeration order, so changing it does not
		// change the stored set.
		_characterDic.Values.CopyTo(characters, 0);
		return characters;
	}

	public IEnumerator GetCharactersEnumerator ()
	{
		return (IEnumerator) _characterDic.Values.GetEnumerator ();
	}

	public Character GetCharacter(CharacterType characterType)
	{
		Character character = null;
		_characterDic.TryGetValue(characterType, out character);
		return character;
	}

	public CharacterType GetRandomHero()
	{
		// 캐릭터들 중 영웅들로만 돌아가면서 시작.
		while (true)
		{
			// The draw picks a position in enumeration order, then walks the dictionary to it. A
			// non-hero at that position breaks out of the walk and a new draw is made, so this
			// returns only when a draw lands on a character whose HeroType is not NONE.
			int characterIdx = Common.RandomInt(_characterDic.Count);
			int checkIdx = 0;

			foreach (KeyValuePair<CharacterType, Character> kvp in _characterDic)
			{
				if (checkIdx == characterIdx)
				{
					Character character = kvp.Value;
					if (character.InfoController.HeroType == HeroType.NONE) break;
					return kvp.Key;
				}
				checkIdx++;
			}
		}
	}

	public bool IsInitComplete{get{return _isInitComplete;}}
	public IEnumerator Init (List<CharacterType> characterTypes)
	{
		foreach (CharacterType characterType in characterTypes)
		{
			Debug.Log (string.Format ("Character Init: {0}", characterType));
			this.AddCharacter (characterType);
			// Yields after each character, so building is spread over frames, one type per frame.
			yield return 0;
		}
		_isInitComplete = true;

		StartCoroutine("UpdateCharacterSpeedLevel");
	}

	IEnumerator UpdateCharacterSpeedLevel ()
	{
		while (true)
		{
			yield return new WaitForSeconds (1f);
			foreach( KeyValuePair<CharacterType, Character> kvp in _characterDic)
			{
				Character character = kvp.Value;
				int level = Play.Instance.MapGenerator.GetMapLevelAtLeftOfScreen ();
				character.MoveController.SpeedLevel = level;

				if(level != _tempOldLevel)
				{
					_tempOldLevel = level;
				}
			}
		}
	}
	int _tempOldLevel = 1;

	void AddCharacter (CharacterType characterType)
	{
		try
		{
			Character character = CharacterFactory.Build(characterType);

			character.Disable();


			// A character is parented at this object's origin. If Build or Add throws, the catch
			// below logs it and that type is absent from the dictionary. A duplicate type makes
			// Add throw after parenting, so the first entry for that type stays.
			character.transform.parent = this.transform;
			character.transform.localPosition = Vector3.zero;

			this._characterDic.Add (characterType, character);
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format ("Problem loading '{0}': {1}", characterType, e));
		}
	}

	public Character ChangeCharacter (CharacterType characterType)
	{
		Character character = null;
		_characterDic.TryGetValue (characterType, out character);

		if (null == character)
		{
			LogManager.LogError ("PlayCharacterManager.ChangeCharacter error. characterTYpe : " + characterType);
		}

		_currCharacter = character;
		_currCharacter.Enable ();

		return character;
	}
}
