/*
 * Reads a seven-column row into a ShopInfoData: a CharacterType, five integers (level, mission
 * number, required stamps, price, sort number) and a trimmed requireShow string.
 */
using UnityEngine;
using System; 
public class ShopInfoDataTableParser : ADataTableParser
{
	public ShopInfoDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		CharacterType characterType = (CharacterType)Common.Parse(typeof(CharacterType), tokens[index++]);
		int level = (int)Common.Parse(typeof(int), tokens[index++]);
		int missionNo = (int)Common.Parse(typeof(int), tokens[index++]);
		int requireStamp = (int)Common.Parse(typeof(int), tokens[index++]);
		int price = (int)Common.Parse(typeof(int), tokens[index++]);
		int sortNo = (int)Common.Parse(typeof(int), tokens[index++]);
		// requireShow is kept as text rather than parsed, so its format passes through unchanged
		// apart from trimming.
		string requireShow = tokens[index++].Trim();

		ShopInfoData shopInfoData = new ShopInfoData(characterType, level, missionNo, requireStamp, price, sortNo, requireShow);
		return shopInfoData;
	}
}
