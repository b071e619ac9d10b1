/*
 * ReadData ignores the row's tokens and returns null for every row.
 */
using UnityEngine;
public class CommonValueDataTableParser : ADataTableParser
{
	public CommonValueDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		return null;
	}
}
