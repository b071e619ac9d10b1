/*
 * Holds inspector-set arrays of resource folder paths and hands them out as non-generic
 * enumerators; whichever instance runs Awake last becomes the static Instance.
 */
using UnityEngine;
using System.Collections;

public class PathManager : MonoBehaviour
{
	private static PathManager _instance;

	public static PathManager	Instance { get { return _instance; } }

	[SerializeField]
	private string[]	_commonResourcePaths;

	[SerializeField]
	private string[]	_tilePaths;

	private void Awake()
	{
		_instance = this;
	}

	public IEnumerator	GetCommonResourcePathsEnumerator()
	{
		return _commonResourcePaths.GetEnumerator();
	}

	public IEnumerator	GetTilePathsEnumerator()
	{
		return _tilePaths.GetEnumerator();
	}
}
