/*
 * Builds a CharacterSoundMapData from one row: the first token gives the character type, and the
 * next eleven tokens, trimmed of surrounding whitespace, fill a dictionary under fixed action
 * keys.
 */
using System.Collections.Generic;

using System; 
public class CharacterSoundMapDataTableParser : ADataTableParser
{
	public CharacterSoundMapDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		CharacterType characterType = (CharacterType)Common.Parse(typeof(CharacterType), tokens[index++]);

		// Each key is bound to the column at its Add position, so tokens[1] is stored under Run
		// and tokens[11] under Roll; reordering these lines remaps the sounds.
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("Run", tokens[index++].Trim());
		data.Add("Jump", tokens[index++].Trim());
		data.Add("SpecialJump", tokens[index++].Trim());
		data.Add("Land", tokens[index++].Trim());
		data.Add("Attack", tokens[index++].Trim());
		data.Add("SpecialAttack", tokens[index++].Trim());
		data.Add("Swap", tokens[index++].Trim());
		data.Add("Tagin", tokens[index++].Trim());
		data.Add("NormalTagout", tokens[index++].Trim());
		data.Add("DieTagout", tokens[index++].Trim());
		data.Add("Roll", tokens[index++].Trim());

		CharacterSoundMapData description = new CharacterSoundMapData(characterType, data);
		return description;
	}
}
