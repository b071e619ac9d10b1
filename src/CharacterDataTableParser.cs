/*
 * Builds a CharacterData from one table row by reading twelve tokens in a fixed column order:
 * character type, level, hero type, stat id, price, two gatcha numbers, gatcha item, section
 * number, two booleans and a mission number.
 */
using UnityEngine;
public class CharacterDataTableParser : ADataTableParser
{
	public CharacterDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		// The running index ties each column position to a field. A row shorter than twelve tokens
		// throws IndexOutOfRangeException at the first missing column, and extra tokens are
		// ignored.
		CharacterType characterType = (CharacterType)Common.Parse(typeof(CharacterType), tokens[index++]);
		int level = (int)Common.Parse(typeof(int), tokens[index++]);
		HeroType heroType = (HeroType)Common.Parse(typeof(HeroType), tokens[index++]);
		int statId = (int)Common.Parse(typeof(int), tokens[index++]);
		int price = (int)Common.Parse(typeof(int), tokens[index++]);
		int Gatcha1No = (int)Common.Parse(typeof(int), tokens[index++]);
		int Gatcha2No = (int)Common.Parse(typeof(int), tokens[index++]);
		int gatchaItem = (int)Common.Parse(typeof(int), tokens[index++]);
		int sectionNo = (int)Common.Parse(typeof(int), tokens[index++]);
		bool use = (bool)Common.Parse(typeof(bool), tokens[index++]);
		bool gatcha = (bool)Common.Parse(typeof(bool), tokens[index++]);
		int missionNo = (int)Common.Parse(typeof(int), tokens[index++]);
		CharacterData characterData = new CharacterData(characterType, level, heroType, statId, price, Gatcha1No, Gatcha2No, gatchaItem, sectionNo, use, gatcha, missionNo);
		return characterData;
	}
}
