/*
 * Groups the player's decks by HeroType. The constructor creates one empty DeckInfo each for jump,
 * smash and fly. A lookup for any other HeroType logs an error and returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeckListInfo : AInfo
{
	private Dictionary<HeroType, DeckInfo> _deckInfoDic = new Dictionary<HeroType, DeckInfo>();
	public DeckListInfo()
	{
        DeckInfo jumpDeckInfo = new DeckInfo(HeroType.jump);
        DeckInfo smashDeckInfo = new DeckInfo(HeroType.smash); 
        DeckInfo flyDeckInfo = new DeckInfo(HeroType.fly);

		_deckInfoDic.Add(jumpDeckInfo.HeroType, jumpDeckInfo);
		_deckInfoDic.Add(smashDeckInfo.HeroType, smashDeckInfo);
        _deckInfoDic.Add(flyDeckInfo.HeroType, flyDeckInfo);
	}
	
	public DeckInfo GetDeckInfo(HeroType heroType)
	{
		DeckInfo deckInfo = null;
		_deckInfoDic.TryGetValue(heroType, out deckInfo);
		
		if (deckInfo == null)
		{
			LogManager.LogError("DecksInfo.GetDeckInfo cannot find deckInfo. heroType : " + heroType);
		}
		
		return deckInfo;
	}

	public IEnumerator GetDeckInfoDicEnumerator()
    {
        // Yields KeyValuePair<HeroType, DeckInfo> entries.
        return _deckInfoDic.GetEnumerator();
    }

	public int sizeOfDeck()
	{
		int size = 0;

		DeckInfo deckInfo = GetDeckInfo( HeroType.jump );

		// Counts only the jump deck, adding one for each slot whose numeric value is not 0. For
		// example, slots {3,0,8} give 2.
		IEnumerator e = deckInfo.GetHeroesEnumerator();
		while (e.MoveNext())
		{		
			CharacterType _CharacterType = (CharacterType)((int)e.Current);
			if( ((int)_CharacterType) != 0 )
				++size;
		}
		
		return size;
	}


			
}
