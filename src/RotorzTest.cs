/*
 * Starts map generation on the configured generator at start. Temp is a polling loop that, once a
 * second, checks the tile generators' queues and feeds them the next pattern's tile systems when
 * they run low.
 */
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;
using UnityEngine;

public class RotorzTest : MonoBehaviour
{
	[SerializeField]
	private Vector3 _speed;
	[SerializeField]
	private MapGeneratorByMap _mapGenerator;

	[SerializeField]
	private MyPatternData[] _myPatternDatas;
	[SerializeField]
	private TileGenerator[] _tileGenerators;

	private int _index;
	
	void Start () {
		_mapGenerator.StartGenerate();	
	}

	IEnumerator Temp()
	{
		while(true)
		{
			int tileSystemQueueCount = 0;
			foreach (var value in _tileGenerators)
			{
				int count = value.GetTileSystemQueueCount();
				if(count > tileSystemQueueCount)
				{
					tileSystemQueueCount = count;
				}
			}
			Debug.Log(tileSystemQueueCount);
			// Refills only when even the longest queue holds fewer than two tile systems. Pattern
			// tile system i goes to generator i.
			if(tileSystemQueueCount < 2)
			{
				for(int i = 0 ; i < _myPatternDatas[_index].GetTileSystemsCount() ; ++i)
				{
					_tileGenerators[i].AddTileSystem(_myPatternDatas[_index].GetPatternTileSystem(i));
				}

				++_index;

				// Wraps so patterns cycle: with three patterns, _index goes 0, 1, 2, 0.
				if(_index >= _myPatternDatas.Length)
				{
					_index = 0;
				}

			}
			yield return new WaitForSeconds(1f);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
