/*
 * Reads one row into a CharacterStatUIData holding a CharacterStatType from column 0 and three
 * integer thresholds, labelled low, middle and high, from columns 1 to 3.
 */
using UnityEngine;
public class CharacterStatUIDataTableParser : ADataTableParser
{
	public CharacterStatUIDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		CharacterStatType characterStatType = (CharacterStatType)Common.Parse(typeof(CharacterStatType), tokens[index++]);
		int low = (int)Common.Parse(typeof(int), tokens[index++]);
		int middle = (int)Common.Parse(typeof(int), tokens[index++]);
		int high = (int)Common.Parse(typeof(int), tokens[index++]);

		CharacterStatUIData characterStatUIData = new CharacterStatUIData(characterStatType, low, middle, high);
		return characterStatUIData;
	}
}
