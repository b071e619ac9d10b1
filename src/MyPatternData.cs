/*
 * Component holding a name and an ordered array of PatternTileSystem, where index i is the lane
 * fed to generator i.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;

public class MyPatternData : MonoBehaviour
{
	[SerializeField]
	private string _name;
	[SerializeField]
	private PatternTileSystem[] _patternTileSystems;
	
	public MyPatternData()
	{
	}
	
	public string Name
	{
		get { return _name; }
	}
	
	public PatternTileSystem GetPatternTileSystem(int index)
	{
		return _patternTileSystems[index];
	}
	
	public IEnumerator GetPatternTileSystemsEnumerator()
	{
		return _patternTileSystems.GetEnumerator();
	}
	
	public int GetTileSystemsCount()
	{
		return _patternTileSystems.Length;
	}
	
	/// <summary>
	/// Width is taken from the tile system at index 1, columns times tile width, so the array needs
	/// at least two entries.
	/// </summary>
	public float GetWidth()
	{
		return _patternTileSystems[1].GetWidth();
	}
}
