/*
 * Per-run copy of a tile system's grid size and tile list plus a cursor, letting a generator pull
 * tile entries in list order up to a given column.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

public class MyPatternTileSystem
{
	private int _columns;
	private int _rows;
	private Vector3 _tileSize;
    
    private int _currIndexX;
    private int _currIndex;
	private List<TileSystemData> _tileSystemDatas = new List<TileSystemData>();
	
	public MyPatternTileSystem(int columns, int rows, Vector3 tileSize, TileSystemData[] tileSystemDatas)
	{
		_columns = columns;
		_rows = rows;
		_tileSize = tileSize;

		foreach(TileSystemData tsd in tileSystemDatas)
		{
			_tileSystemDatas.Add(tsd);
		}
	}
	
	public int Columns
	{
		get { return _columns; }
	}
	
	public int Rows
	{
		get { return _rows; }
	}

	public Vector3 TileSize
	{
		get { return _tileSize; }
	}
    
    public int CurrIndexX
    {
        get { return _currIndexX; }
        set { _currIndexX = value; }
    }

	public int CurrIndex
    {
        get { return _currIndex; }
        set { _currIndex = value; }
    }

    public TileSystemData GetNextTileSystemData(int x)
    {
        // Returns entries in list order while their X is at most x, so the list is expected in
        // column order; with X values 0, 0, 2, 5 and x 2, three calls return entries and the
        // fourth returns null with the cursor at 3.
        if (_currIndex >= _tileSystemDatas.Count) return null;
		if (_tileSystemDatas[_currIndex].X > x) return null;

        _currIndex++;
        return _tileSystemDatas[_currIndex - 1];
    }
    
    /// <summary>
    /// Linear search for the first entry at column x and row y; null when none matches.
    /// </summary>
    public TileSystemData RemoveTileSystemData(int x, int y)
    {
		for (int i = _tileSystemDatas.Count, z = 0; z < i; z++)
		{
            TileSystemData tsd = _tileSystemDatas[z];
			if (tsd.X == x && tsd.Y == y)
			{
        		return tsd;
        	}
        }
        return null;
    }

    public int GetTileSystemDatasCount()
    {
        return _tileSystemDatas.Count;
    }
}
