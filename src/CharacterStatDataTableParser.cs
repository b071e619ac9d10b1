/*
 * Reads one five-column row into a CharacterStatData: an integer id, dying and power values, then
 * float speed and jump, in that order. Each token is converted by Common.Parse and cast to its
 * field type.
 */
using UnityEngine;
public class CharacterStatDataTableParser : ADataTableParser
{
	public CharacterStatDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int id = (int)Common.Parse(typeof(int), tokens[index++]);
		int dying = (int)Common.Parse(typeof(int), tokens[index++]);
		int power = (int)Common.Parse(typeof(int), tokens[index++]);
		float speed = (float)Common.Parse(typeof(float), tokens[index++]);
		float jump = (float)Common.Parse(typeof(float), tokens[index++]);
		CharacterStatData characterStatData = new CharacterStatData(id, dying, power, speed, jump);
		return characterStatData;
	}
}
