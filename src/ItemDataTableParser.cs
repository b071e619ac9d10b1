/*
 * Reads a five-column row into an ItemData: an ItemType, an integer Gatcha1Int, a float param,
 * then integers ownMax and shopPrice. Only the third column is parsed as a float.
 */
using UnityEngine;
public class ItemDataTableParser : ADataTableParser
{
	public ItemDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		ItemType itemType = (ItemType)Common.Parse(typeof(ItemType), tokens[index++]);
		int Gatcha1Int = (int)Common.Parse(typeof(int), tokens[index++]);
		float param = (float)Common.Parse(typeof(float), tokens[index++]);
		int ownMax = (int)Common.Parse(typeof(int), tokens[index++]);
		int shopPrice = (int)Common.Parse(typeof(int), tokens[index++]);
		ItemData itemData = new ItemData(itemType, Gatcha1Int, param, ownMax, shopPrice);
		return itemData;
	}
}
