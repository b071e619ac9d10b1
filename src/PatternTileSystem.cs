/*
 * Serialized lane of a pattern: grid columns, rows, tile size and a sparse array of tile entries
 * addressed by X and Y. Hero and character type are not serialized; code sets them at runtime.
 */
using UnityEngine;
using Data;

public class PatternTileSystem : MonoBehaviour
{
	[SerializeField]
	private string _name;
	[SerializeField]
	private TileSystemData[] _tileSystemDatas;
	[SerializeField]
	private int _columns;
	[SerializeField]
	private int _rows;
	[SerializeField]
	private Vector3 _tileSize;
	
	private HeroType _heroType;
	private CharacterType _characterType;
	
	public PatternTileSystem()
	{

	}

	public HeroType HeroType
	{
		get { return _heroType; }
		set { _heroType = value; }
	}
	
	public CharacterType CharacterType
    {
        get { return _characterType; }
        set { _characterType = value; }
    }

    public string Name
    {
        get { return _name; }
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
    
    /// <summary>
    /// Columns times the tile width; for example 8 columns of width 1.5 give 12.
    /// </summary>
    public float GetWidth()
    {
        return _columns * _tileSize.x;
    }

	public TileSystemData[] TileSystemDatas
	{
		get { return _tileSystemDatas; }
	}

	public void Init(string name, int columns, int rows, Vector3 tileSize, TileSystemData[] tileSystemDatas)
	{
		_name = name;
		_columns = columns;
		_rows = rows;
        _tileSize = tileSize;
        // Stores the caller's array reference rather than a copy.
        _tileSystemDatas = tileSystemDatas;
	}

	/// <summary>
	/// Linear scan for the first entry at x, y; null marks an empty cell.
	/// </summary>
	public TileSystemData GetTileSystemData(int x, int y)
	{
        TileSystemData tsd = null;
        foreach (TileSystemData ptsd in _tileSystemDatas)
        {
			if (ptsd.X == x && ptsd.Y == y)
			{
				tsd = ptsd;
				break;
			}
		}
		return tsd;
	}
}
