/*
 * Reads a three-column row into a DailyMissionData: a DailyMissionType, an integer parameter and
 * an integer coin amount, in that order. Missing columns throw IndexOutOfRangeException.
 */
using UnityEngine;
public class DailyMissionDataTableParser : ADataTableParser
{
	public DailyMissionDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		DailyMissionType dailyMissionType = (DailyMissionType)Common.Parse(typeof(DailyMissionType), tokens[index++]);
		int param = (int)Common.Parse(typeof(int), tokens[index++]);
		int coin = (int)Common.Parse(typeof(int), tokens[index++]);
		DailyMissionData dailyMissionData = new DailyMissionData(dailyMissionType, param, coin);
		return dailyMissionData;
	}
}
