/*
 * Serializable record of a tile system's grid position and ID, with the ID stored as two bytes.
 */
using UnityEngine;

[System.Serializable]
public class TileSystemData {
	private string _name;
	[SerializeField] private int _x;
	[SerializeField] private int _y;
	[SerializeField] private byte _IDHigh;
	[SerializeField] private byte _IDLow;

	public TileSystemData(short ID, string name, int x, int y) {
		// Splits the ID into base-256 digits: 300 becomes high 1 and low 44, and GetID rebuilds
		// 1*256+44 = 300.
		_IDHigh = (byte) (ID / 256);
		_IDLow = (byte) (ID % 256);
		_name = name;
		_x = x;
		_y = y;
	}

	public TileSystemData(string name, int x, int y) {
		_name = name;
		_x = x;
		_y = y;
	}

	public int X {
		get {
			return _x;
		}
	}

	public int Y {
		get {
			return _y;
		}
	}

	public short GetID() {
		return (short)(_IDHigh * 256 + _IDLow);
	}
}
