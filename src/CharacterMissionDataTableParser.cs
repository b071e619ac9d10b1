/*
 * Turns one three-column row into a CharacterMissionData from a character type, a mission type and
 * a float parameter, read in that order; a shorter row throws IndexOutOfRangeException.
 */
using UnityEngine;
public class CharacterMissionDataTableParser : ADataTableParser
{
	public CharacterMissionDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		CharacterType characterType = (CharacterType)Common.Parse(typeof(CharacterType), tokens[index++]);
		MissionType missionType = (MissionType)Common.Parse(typeof(MissionType), tokens[index++]);
		float param = (float)Common.Parse(typeof(float), tokens[index++]);
		CharacterMissionData characterMissionData = new CharacterMissionData(characterType, missionType, param);
		return characterMissionData;
	}
}
