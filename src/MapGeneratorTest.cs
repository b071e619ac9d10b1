/*
 * At start, walks every cell of the tile system column by column and logs the display name and
 * asset name of each tile's brush; empty cells return null and are skipped.
 */
using UnityEngine;
using Rotorz.Tile;

public class MapGeneratorTest : MonoBehaviour {
    [SerializeField] private MapGenerator _mapGenerator = null;
    [SerializeField] private TileSystem _tileSystem = null;
	

	void Start () {
	    for (int j = 0; j < _tileSystem.columns; j ++) {
            for (int i = 0; i < _tileSystem.rows; i++) {
                TileData tileData = _tileSystem.GetTile(i, j);
                if (tileData == null) {
                    continue;
                } 
                Debug.Log(string.Format("DisplayName : {0}, name : {1}", tileData.brush.DisplayName, tileData.brush.name));
            }
        }
	}
	
	
	void Update () {
	
	}
}
