/*
 * Reads an id parsed as a short, then a tile path and a particle path, both trimmed, into a
 * TileObjectData.
 */
using UnityEngine;
using System; 
public class TileObjectDataTableParser : ADataTableParser
{
	public TileObjectDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		short sid = (short)Common.Parse(typeof(short), tokens[index++]);

		string tilePath = tokens[index++].Trim();
		string particlePath = tokens[index++].Trim();

		TileObjectData tileObjectData = new TileObjectData(sid, tilePath, particlePath);
		return tileObjectData;
	}
}
