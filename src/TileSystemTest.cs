/*
 * Doubles the tile system's rows and columns on wake. StartUpdate then spreads the original tiles
 * so that the tile at row j, column i is copied to row 2j, column 2i.
 */
using Rotorz.Tile;
using UnityEngine;

public class TileSystemTest : MonoBehaviour
{
    [SerializeField]
    private TileSystem _tileSystem;

	void Awake () {
        TileSystemUtility.Resize(_tileSystem, _tileSystem.rows*2, _tileSystem.columns*2, 0, 0, _tileSystem.ChunkWidth, _tileSystem.ChunkHeight, true);
	}
	
    void StartUpdate()
    {
        // Going from the highest index down means each write at 2j lands on a cell already read or
        // beyond the original area. With 3 original rows, rows 2, 1, 0 go to 4, 2, 0.
        for (int i = _tileSystem.columns / 2-1; i >= 0; --i)
        {
            for (int j = _tileSystem.rows / 2 - 1; j >= 0; --j)
            {
                Debug.Log(string.Empty + i + " " + j);
                var tileData = _tileSystem.GetTile(j, i);
                _tileSystem.SetTileFrom(j * 2, i * 2, tileData);
            }
    
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
