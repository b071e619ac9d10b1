/*
 * Reads a two-column row into a CoinData that pairs an integer id with an integer coin amount, in
 * that order.
 */
using UnityEngine;
public class CoinDataTableParser : ADataTableParser
{
	public CoinDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int id = (int)Common.Parse(typeof(int), tokens[index++]);
		int coin = (int)Common.Parse(typeof(int), tokens[index++]);
		CoinData coinData = new CoinData(id, coin);
		return coinData;
	}
}
