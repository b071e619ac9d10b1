/*
 * Describes one level chunk built from tile systems. Init must run after the prefab is
 * instantiated: it stores the name and tile systems and derives Size from the first tile system
 * only. Size is columns times tile width by rows times tile height, with tile depth as z. For
 * example, 20 columns and 10 rows of 1.5-unit tiles give 30 by 15.
 */
using UnityEngine;
using System.Collections;
using Rotorz.Tile;

public class Pattern : MonoBehaviour {
	[HideInInspector] [SerializeField] private string _name;
	[HideInInspector] [SerializeField] private TileSystem[] _tileSystems;
	[HideInInspector] [SerializeField] private Vector3 _size;

	public string Name {
		get {
			return _name;
		}
	}

	public TileSystem GetTileSystem(int index) {
		return _tileSystems[index];
	}

	public IEnumerator GetTileSystemsEnumerator() {
		return _tileSystems.GetEnumerator();
	}

	public int GetTileSystemsCount() {
		return _tileSystems.Length;
	}

	public Vector3 Size {
		get {
			return _size;
		}
	}

	private Vector3 GetSize() {
		TileSystem t = _tileSystems[0];
		Vector3 v = new Vector3(t.columns * t.tileSize.x, t.rows * t.tileSize.y, t.tileSize.z); 
		return v;
	}

	// Called after instantiated from prefab.
	public void Init(string name, TileSystem[] tileSystems) {
		_name = name;
		_tileSystems = tileSystems;
		_size = GetSize();
	}

	// Called After Added to Section
	public void MyDestroy() {
		Destroy(gameObject);
	}
}
