/*
 * Reads seven path strings into a KSectionData in column order. The tokens are stored untrimmed,
 * so any surrounding whitespace in the table stays in the paths.
 */
using UnityEngine;
public class KSectionDataTableParser : ADataTableParser
{
	public KSectionDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		string path01 = tokens[index++];
		string path02 = tokens[index++];
		string path03 = tokens[index++];
		string path04 = tokens[index++];
		string path05 = tokens[index++];
		string path06 = tokens[index++];
		string path07 = tokens[index++];
		KSectionData KSectionData = new KSectionData(path01, path02, path03, path04, path05, path06, path07);
		return KSectionData;
	}
}
