/*
 * Reads a two-column row into a MissionData: a MissionType followed by an integer goal. Extra
 * columns are ignored.
 */
using UnityEngine;
public class MissionDataTableParser : ADataTableParser
{
	public MissionDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		MissionType missionType = (MissionType)Common.Parse(typeof(MissionType), tokens[index++]);
		int goal = (int)Common.Parse(typeof(int), tokens[index++]);
		MissionData missionData = new MissionData(missionType, goal);
		return missionData;
	}
}
