/*
 * Keeps one fixed-size deck of CharacterType slots for a HeroType and answers slot queries by
 * scanning it in order, so the lowest matching slot wins. The array length comes from
 * Common.DeckSlotNumber once, and nothing here resizes it.
 */
using System;
using System.Collections;
using UnityEngine;

public class DeckInfo : AInfo
{
	private HeroType _heroType;
	private CharacterType[] _heroes;
	
	public DeckInfo(HeroType heroType)
    {
		_heroType = heroType;
        // Unset slots hold numeric 0, which InDeckHeroOne treats as a free slot.
        _heroes = new CharacterType[Common.DeckSlotNumber];
    }
	
	public DeckInfo(HeroType heroType, params CharacterType[] heroes) : this(heroType)
    {
        SetHeroes(heroes);
    }
	
	public HeroType HeroType
	{
		get { return _heroType; }
	}
	
    public void SetHeroes(params CharacterType[] heroes)
    {
		// The argument needs at least _heroes.Length entries: extra entries are ignored, and fewer
		// throw IndexOutOfRangeException.
		for (int i = 0; i < _heroes.Length; i++)
		{
			_heroes[i] = heroes[i];
		}
    }

	public void SetHero( int index, CharacterType _type )
	{
		_heroes[ index ] = _type;
	}

    public CharacterType GetHeroAt(int index)
    {
		// Only an index past the end is logged, and the array access below still throws for it.
		if (index >= _heroes.Length )
		{
			LogManager.LogError( "DeckInfo.GetHeroAt index overflow. index : " + index);
		}
		
		return _heroes[index];
		
    }

	public IEnumerator GetHeroesEnumerator()
    {
		return _heroes.GetEnumerator();
    }

	public int isInDeckHero( CharacterType _character )
	{
		int index = -1;

		for( int i = 0; i < _heroes.Length ; ++i )
		{
			if( _heroes[ i ] == _character )
			{
				index = i;
				break;
			}
		}
		return index;
	}

	public int TempisInDeckHero( int _character )
	{
		int index = 3;
		Debug.Log(_character);
		for (int i = 0; i < _heroes.Length; ++i)
		{
			Debug.Log (_heroes[i]);
			Debug.Log(((int)_heroes[i]));
			if (_heroes[i] == (CharacterType)(-1) )
			{
				index = i;
				break;
			}
		}
		Debug.Log(index);
		return index;

	}

	/// <summary>
	/// The first pass returns -1 if _HeroID is already in the deck. Otherwise the method returns
	/// the first slot holding 0, or -1 if there is none. For example, slots {4,0,0} give 1.
	/// </summary>
	public int InDeckHeroOne( int _character, CharacterType _HeroID )
	{
		int index = -1;

		for( int i = 0; i < _heroes.Length ; ++i )
		{
			if( _heroes[ i ] == _HeroID )
			{
				index = -1;
				return index;
			}
		}

		for (int i = 0; i < _heroes.Length; ++i)
        {
            if ( ((int)_heroes[ i ]) == 0 )
			{
				index = i;
				break;
			}
        }
		return index;
	}

	/// <summary>
	/// The first slot decides the result. A slot of 0 or the store's current character gives 1, and
	/// a value whose name prints as "-1" gives 2. Any other slot sets 3 and the scan continues. An
	/// empty deck gives 1.
	/// </summary>
	public int CheckDeckState( CharacterType _CharacterType )
	{
		int CheckDeck = 1;

		for( int i = 0; i < _heroes.Length ; ++i )
		{	
			CharacterType _HeroID = _heroes[i];
			if( ((int)_HeroID) == 0 ||
				_HeroID == MyUIHeroStore.Instance.CurrentCharacterType ) 
			{
                CheckDeck = 1;

				break;
			}
			else if( _HeroID.ToString().Equals("-1") )
			{
                CheckDeck = 2;
				break;
			}

			CheckDeck = 3;
		}

		Debug.Log( "CheckDeckState : " + CheckDeck );
		return CheckDeck;

	}



}
