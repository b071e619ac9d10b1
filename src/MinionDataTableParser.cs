/*
 * Reads a twenty-one-column row into a MinionData: an integer id, five X/Y float pairs, an integer
 * group, four more X/Y float pairs for the apple and egg regions and positions, and a final float
 * lastParam.
 */
using UnityEngine;
public class MinionDataTableParser : ADataTableParser
{
	public MinionDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		int id = (int)Common.Parse(typeof(int), tokens[index++]);
		float top1X = (float)Common.Parse(typeof(float), tokens[index++]);
		float top1Y = (float)Common.Parse(typeof(float), tokens[index++]);
		float top2X = (float)Common.Parse(typeof(float), tokens[index++]);
		float top2Y = (float)Common.Parse(typeof(float), tokens[index++]);
		float upRight1X = (float)Common.Parse(typeof(float), tokens[index++]);
		float upRight1Y = (float)Common.Parse(typeof(float), tokens[index++]);
		float withTile1X = (float)Common.Parse(typeof(float), tokens[index++]);
		float withTile1Y = (float)Common.Parse(typeof(float), tokens[index++]);
		float withTile2X = (float)Common.Parse(typeof(float), tokens[index++]);
		float withTile2Y = (float)Common.Parse(typeof(float), tokens[index++]);
		// Group sits at token 11, between the two runs of float pairs, and is the only integer
		// after the id. A table that moves this column shifts every later coordinate.
		int group = (int)Common.Parse(typeof(int), tokens[index++]);
		float appleRegionX = (float)Common.Parse(typeof(float), tokens[index++]);
		float appleRegionY = (float)Common.Parse(typeof(float), tokens[index++]);
		float appleX = (float)Common.Parse(typeof(float), tokens[index++]);
		float appleY = (float)Common.Parse(typeof(float), tokens[index++]);
		float eggRegionX = (float)Common.Parse(typeof(float), tokens[index++]);
		float eggRegionY = (float)Common.Parse(typeof(float), tokens[index++]);
		float eggX = (float)Common.Parse(typeof(float), tokens[index++]);
		float eggY = (float)Common.Parse(typeof(float), tokens[index++]);
		// The last column is token 20, so a row needs at least twenty-one tokens or this read
		// throws IndexOutOfRangeException.
		float lastParam = (float)Common.Parse(typeof(float), tokens[index++]);
		MinionData minionData = new MinionData(id, top1X, top1Y, top2X, top2Y, upRight1X, upRight1Y, withTile1X, withTile1Y, withTile2X, withTile2Y, group, appleRegionX, appleRegionY, appleX, appleY, eggRegionX, eggRegionY, eggX, eggY, lastParam);
		return minionData;
	}
}
