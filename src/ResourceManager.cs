/*
 * Wraps Resources.Load for loading assets by path: tiles are searched across the folders
 * PathManager lists, and characters come from a Characters folder named after the enum value.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public static class ResourceManager {
	public static Object	GetResource(string path, bool printIfNull = false)
	{
		Object asset = Resources.Load(path);

		if (printIfNull && null == asset)
		{
			LogManager.LogError("Not found resource. Path : " + path);
		}

		return asset;
	}

	public static bool	HasResource(string path)
	{
		// Loads the whole asset just to test that it exists.
		Object asset = Resources.Load(path);

		if (null == asset)
		{
			return false;
		}
		return true;
	}
	
	public static GameObject	GetTile(string name)
	{
		IEnumerator tilePathEnumerator = PathManager.Instance.GetTilePathsEnumerator();

		// Folders are tried in their configured order and the first match wins; returns null if no
		// folder has the tile.
		while (tilePathEnumerator.MoveNext())
		{
			string tilePath = (string)tilePathEnumerator.Current;
			GameObject tilePrefab = (GameObject)GetResource(tilePath + "/" + name);

			if (null != tilePrefab)
			{
				return tilePrefab;
			}
		}

		return null;
	}
	
	public static GameObject	GetCharacter(CharacterType characterType)
	{
		// The path uses the enum member's name, for example "Characters/" followed by that name.
		GameObject character = (GameObject)GetResource("Characters/" + characterType);

		if (null == character)
		{
			LogManager.LogError("Not found characterAsset. characterType : " + characterType);
		}
		return character;
	}

}
