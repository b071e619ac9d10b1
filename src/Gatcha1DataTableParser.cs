/*
 * Reads a sixteen-column row into a Gatcha1Data: a GatchaType, eleven float columns, three
 * integers named par, beforePar and energy, and finally an ItemUseType.
 */
using UnityEngine;
public class Gatcha1DataTableParser : ADataTableParser
{
	public Gatcha1DataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		GatchaType machineType = (GatchaType)Common.Parse(typeof(GatchaType), tokens[index++]);
		// The eleven floats go to the constructor in the order they are read, so the column order
		// in the table must match the constructor's parameter order. Because all of them share one
		// type, swapping two columns silently swaps their values.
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
		Gatcha1Data gatcha1Data = new Gatcha1Data(machineType, gu, gm, ga, gc, cu, cm, ca, cc, pu, pm, pa, par, beforePar, energy, itemType);
		return gatcha1Data;
	}
}
