/*
 * Reads a character type, an integer level and Common.PatternNumberInSection trimmed path strings
 * into a SectionData. For example, if that count were 10, the paths would come from tokens 2 to 11
 * and the row would need twelve tokens.
 */
using UnityEngine;
using System; 
public class SectionDataTableParser : ADataTableParser
{
	public SectionDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		CharacterType characterType = (CharacterType)Common.Parse(typeof(CharacterType), tokens[index++]);
		int lavel = (int)Common.Parse(typeof(int), tokens[index++]);

		int num = Common.PatternNumberInSection;

		string[] tilePath = new string[num];
		for (int i = 0; i < tilePath.Length; i++)
			tilePath[i] = tokens[index++].Trim();

		SectionData characterData = new SectionData(characterType, lavel, tilePath);
		return characterData;
	}
}
