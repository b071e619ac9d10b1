/*
 * Reads a seventeen-column row into a Gatcha2Data. It uses the same layout as the Gatcha1 table
 * plus a trailing integer coin column at token 16.
 */
using UnityEngine;
public class Gatcha2DataTableParser : ADataTableParser
{
	public Gatcha2DataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		GatchaType machineType = (GatchaType)Common.Parse(typeof(GatchaType), tokens[index++]);
		// Eleven float columns follow the GatchaType and reach the constructor in read order.
		// Because they share one type, swapped columns still parse but land in the wrong fields.
		float gu = (float)Common.Parse(typeof(float), tokens[index++]);
		float gm = (float)Common.Parse(typeof(float), tokens[index++]);
		float ga = (float)Common.Parse(typeof(float), tokens[index++]);
		float gc = (float)Common.Parse(typeof(float), tokens[index++]);
		float cu = (float)Common.Parse(typeof(float), tokens[index++]);
		float cm = (float)Common.Parse(typeof(float), tokens[index++]);
		float ca = (float)Common.Parse(typeof(float), tokens[index++]);
		float cc = (float)Common.Parse(typeof(float), tokens[index++]);
		float pu = (float)Common.Parse(typeof(float), tokens[index++]);
		float pm = (float)Common.Parse(typeof(float), tokens[index++]);
		float pa = (float)Common.Parse(typeof(float), tokens[index++]);
		int par = (int)Common.Parse(typeof(int), tokens[index++]);
		int beforePar = (int)Common.Parse(typeof(int), tokens[index++]);
		int energy = (int)Common.Parse(typeof(int), tokens[index++]);
		ItemUseType itemType = (ItemUseType)Common.Parse(typeof(ItemUseType), tokens[index++]);
		// Only this last column differs from the Gatcha1 layout; a sixteen-token row throws
		// IndexOutOfRangeException here.
		int coin = (int)Common.Parse(typeof(int), tokens[index++]);
		Gatcha2Data gatcha2Data = new Gatcha2Data(machineType, gu, gm, ga, gc, cu, cm, ca, cc, pu, pm, pa, par, beforePar, energy, itemType, coin);
		return gatcha2Data;
	}
}
