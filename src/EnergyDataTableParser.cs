/*
 * Reads a two-column row into an EnergyData that pairs an integer id with an integer count, in
 * that order.
 */
using UnityEngine;
public class EnergyDataTableParser : ADataTableParser
{
	public EnergyDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int id = (int)Common.Parse(typeof(int), tokens[index++]);
		int count = (int)Common.Parse(typeof(int), tokens[index++]);
		EnergyData energyData = new EnergyData(id, count);
		return energyData;
	}
}
