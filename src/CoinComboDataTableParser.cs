/*
 * Reads a two-column row into a CoinComboData: an integer combo count in column 0 and an integer
 * coin amount in column 1.
 */
using UnityEngine;
public class CoinComboDataTableParser : ADataTableParser
{
	public CoinComboDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int comboCount = (int)Common.Parse(typeof(int), tokens[index++]);
		int coin = (int)Common.Parse(typeof(int), tokens[index++]);
		CoinComboData coinComboData = new CoinComboData(comboCount, coin);
		return coinComboData;
	}
}
