/*
 * Builds one lane of tiles from a queue of PatternTileSystems. A coroutine takes the head of the
 * queue and walks it column by column and row by row, taking a pooled tile named by GetTileName
 * for each filled cell. It waits until the column is within _generateX of the camera, then places
 * the tile; _currX keeps counting across tile systems, so a lane continues without gaps. Static
 * fields shared by every instance record where, and with which hero and character type, the latest
 * tile system began. Update returns tiles that fall _destroyX behind the camera to the pool,
 * starting from the front of the placement list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;

public class TileGenerator : MonoBehaviour
{
    [SerializeField]
    private MyPoolManager _myPoolManager;
    [SerializeField]
    private Transform _tileRoot;
    [SerializeField]
    private float _z;
    [SerializeField]
    private float _generateTerm;
    [SerializeField]
    private int _generateColumnPerStep;
    [SerializeField]
    private float _generateX;
    [SerializeField]
    private float _destroyX;
    [SerializeField]
    private float _delay;
    [SerializeField]
    private Transform _mainCameraContainerTransform;

    private int _currX;
    /// <summary>
    /// Static, so every TileGenerator writes the same values and the most recent write is what
    /// readers see.
    /// </summary>
    private static GameObject _lastTile;
    private static float _lastWidth;
    private static float _newSectionX;
    private static HeroType _sectionHeroType;
    private static CharacterType _sectionCharacterType;
    
    private int _currTileSystemCount;

	private int temp;
	
	private List<PatternTileSystem> _tileSystemQueue = new List<PatternTileSystem>();
	private List<GameObject> _addedTiles = new List<GameObject>();
	
	/// <summary>
	/// The base returns an empty name; subclasses supply the pool group key for a cell.
	/// </summary>
	protected virtual string GetTileName(TileSystemData tileData, PatternTileSystem tileSystem)
	{
		return string.Empty;
	}

	public static float NewSectionX
	{
		get { return _newSectionX; }
	}

    public static HeroType SectionHeroType
	{
		get { return _sectionHeroType; }
	}

	public static CharacterType SectionCharacterType
	{
		get { return _sectionCharacterType; }
	}
	
	public int GetTileSystemQueueCount()
	{
		return _tileSystemQueue.Count;
	}
	
	public void AddTileSystem(PatternTileSystem tileSystem)
	{
		_tileSystemQueue.Add(tileSystem);
	}
	
	/// <summary>
	/// Invoke cannot pass arguments, so preColumnCount waits in temp until the private overload
	/// starts the coroutine after _delay seconds.
	/// </summary>
	public void StartGenerate(int preColumnCount)
	{
		_currTileSystemCount = 0;
		_currX = 0;
		temp = preColumnCount;
        Invoke("StartGenerate", _delay);
	}
	
	private void StartGenerate()
	{
		// Started by name so StopGenerate can stop it by name.
		StartCoroutine("GenerateTiles", temp);
	}
	
	public void StopGenerate()
	{
		StopCoroutine("GenerateTiles");
	}
	
	protected virtual void OnNextPatternStart()
    {
    }
	
	private IEnumerator GenerateTiles(int preColumnCount)
	{
		// Starting below zero makes the first pause come after preColumnCount columns: with 4
		// columns per step and preColumnCount 10, the count starts at -6, first reaches 4 after
		// ten columns, and then pauses every 4.
		int columnCount = _generateColumnPerStep - preColumnCount;
        while (true)
        {
            if (_tileSystemQueue.Count == 0)
            {
                yield return new WaitForSeconds(_generateTerm);
                continue;
            }
			
            PatternTileSystem tileSystem = _tileSystemQueue[0];
            _tileSystemQueue.RemoveAt(0);
            _currTileSystemCount++;
            OnNextPatternStart();

            for (int x = 0; x < tileSystem.Columns; x++)
            {
                for (int y = 0; y < tileSystem.Rows; y++)
                {
                    TileSystemData tileData = tileSystem.GetTileSystemData(x, y);
                    if (tileData != null)
                    {
                        string tileName = GetTileName(tileData, tileSystem);
                        MyPoolObject tilePO = _myPoolManager.GetObject(tileName);
                        // A cell whose tile the pool can't supply is skipped without waiting.
                        if (null == tilePO) continue;
                        GameObject tile = tilePO.gameObject;
                        while (true)
						{
							// While waiting, a trailing entry whose tile has been destroyed is
							// dropped from the end of the list, one per pass.
							if(_addedTiles.Count > 0)
							{
								GameObject lastTile = _addedTiles[_addedTiles.Count-1];
								if(null == lastTile)	_addedTiles.RemoveAt(_addedTiles.Count-1);
							}
                            // Waits until the column's left edge, _currX times tile width, is no
                            // more than _generateX ahead of the camera container.
                            if (_currX * tileSystem.TileSize.x - _mainCameraContainerTransform.position.x <= _generateX) break;
                            yield return new WaitForSeconds(_generateTerm);
                        }

                        // Set at each filled cell of a tile system's first column; a first column
                        // with no tiles leaves the previous values.
                        if (x == 0)
                        {
                            _newSectionX = _currX * tileSystem.TileSize.x;
                            _sectionHeroType = tileSystem.HeroType;
                            _sectionCharacterType = tileSystem.CharacterType;
                        }
						
                            SetTile(tile, _currX, y, tileSystem.TileSize.x, tileSystem.TileSize.y, tileData);
                            tilePO.Enable();
                    }
                }

                columnCount++;
                if (columnCount >= _generateColumnPerStep)
                {
                    yield return new WaitForSeconds(_generateTerm);
                    columnCount = 0;
                }

                _currX++;
            }
            // Each tile system starts a fresh column count, so the preColumnCount head start
            // applies only to the first.
            columnCount = 0;
        }
	}

    /// <summary>
    /// Centres the tile in its cell with rows going downward: x 3 and width 2 give 7, y 1 and
    /// height 2 give -3.
    /// </summary>
    protected virtual void SetTile(GameObject tile, int x, int y, float width, float height, TileSystemData tileData)
    {
        tile.transform.parent = _tileRoot;
        tile.transform.localPosition = new Vector3((x * width) + (width / 2), (y * -height) + (-height / 2), _z);
        tile.transform.localEulerAngles = Vector3.zero;
        tile.transform.localScale = Vector3.one;
		
		// Tiles are appended in column order, which Update relies on when it recycles from the
		// front.
		_addedTiles.Add(tile);
		_lastX = _currX;
		_lastTile = tile;
		_lastWidth = width;
    }

	private static int _lastX = 0;
    /// <summary>
    /// Walks the list from the front, returning each tile whose x minus the camera's x is below
    /// _destroyX, and stops at the first that isn't; the first i entries, destroyed ones included,
    /// are then removed from the list.
    /// </summary>
    private void Update()
    {
		System.Collections.IEnumerator enumerator = _addedTiles.GetEnumerator();
		int i = 0;
		for (; enumerator.MoveNext(); i++)
		{
			GameObject tile = (GameObject)enumerator.Current;
			if(null == tile)	continue;
			if (tile.transform.position.x - _mainCameraContainerTransform.transform.position.x < _destroyX)
			{
                MyPoolObject mpo = tile.GetComponent<MyPoolObject>();
                _myPoolManager.ReturnObject(mpo);
			}
            else
            {
                // Nothing was behind the camera, so there is nothing to remove.
                if (0 == i) break;
                _addedTiles.RemoveRange(0, i);
                return;
            }
		}
		_addedTiles.RemoveRange(0, i);
    }
}
