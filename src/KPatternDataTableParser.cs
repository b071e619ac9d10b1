/*
 * Reads seven columns into a KPatternData: two path strings, then three wait integers, each
 * preceded by another path. Path tokens are stored as given, without the Trim that other parsers
 * apply.
 */
using UnityEngine;
public class KPatternDataTableParser : ADataTableParser
{
	public KPatternDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		string path01 = tokens[index++];
		string path02 = tokens[index++];
		int wait01 = (int)Common.Parse(typeof(int), tokens[index++]);
		string path03 = tokens[index++];
		int wait02 = (int)Common.Parse(typeof(int), tokens[index++]);
		string path04 = tokens[index++];
		int wait03 = (int)Common.Parse(typeof(int), tokens[index++]);
		KPatternData KPatternData = new KPatternData(path01, path02, wait01, path03, wait02, path04, wait03);
		return KPatternData;
	}
}
