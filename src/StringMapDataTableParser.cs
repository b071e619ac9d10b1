/*
 * Reads an integer number and a trimmed text string into a StringMapData; only the first two
 * columns are used.
 */
using UnityEngine;
using System; 
public class StringMapDataTableParser : ADataTableParser
{
	public StringMapDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int no = (int)Common.Parse(typeof(int), tokens[index++]);

		string text = tokens[index++].Trim();

		StringMapData descData = new StringMapData(no, text);
		return descData;
	}
}
