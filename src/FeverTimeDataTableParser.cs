/*
 * Reads a combo count followed by exactly fifteen trimmed path strings into a FeverTimeData, so a
 * row needs sixteen tokens; columns past the sixteenth are ignored.
 */
using UnityEngine;
using System; 
public class FeverTimeDataTableParser : ADataTableParser
{
	public FeverTimeDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int comboCount = (int)Common.Parse(typeof(int), tokens[index++]);

		int numHasObject = 15;

		string[] tilePath = new string[numHasObject];
		for (int i = 0; i < tilePath.Length; i++)
			tilePath[i] = tokens[index++].Trim();

		FeverTimeData feverTimeData = new FeverTimeData(comboCount, tilePath);
		return feverTimeData;
	}
}
