/*
 * Reads a three-column row into a GatchaGradeData: an integer id, then one value of
 * GatchaGradeType and one of GatchaGradeType2, each parsed against its own enum type.
 */
using UnityEngine;
public class GatchaGradeDataTableParser : ADataTableParser
{
	public GatchaGradeDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int id = (int)Common.Parse(typeof(int), tokens[index++]);
		GatchaGradeType gatcha1GradeType = (GatchaGradeType)Common.Parse(typeof(GatchaGradeType), tokens[index++]);
		GatchaGradeType2 gatcha2GradeType = (GatchaGradeType2)Common.Parse(typeof(GatchaGradeType2), tokens[index++]);
		GatchaGradeData gatchaGradeData = new GatchaGradeData(id, gatcha1GradeType, gatcha2GradeType);
		return gatchaGradeData;
	}
}
