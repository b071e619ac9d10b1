/*
 * Lays a fixed set of patterns end to end along x and feeds them forever, in order, to
 * TileGenerator2 lanes. At start each lane gets the pool manager and tile root, each pattern data
 * becomes a MyPattern, and a coroutine cycles through them. For each pattern it stamps the running
 * pattern index, moves the pattern to start where the previous one ended, and repeatedly asks
 * every lane to place tiles up to a point _generateX ahead of the camera until all lanes report
 * the pattern done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;
using P31.Utils;

public class MapGeneratorBySelected2 : MapGenerator
{
    [SerializeField]
    private float _generateTerm = 0.05f;
    [SerializeField]
    private float _loadMapTerm = 2f;
    [SerializeField]
    private float _loadPatternTerm = 0.1f;
    [SerializeField]
    private string _patternDataPath;
    [SerializeField]
    private float _generateX = 1000f;
    [SerializeField]
    private MyPoolManager _myPoolManager;
    [SerializeField]
    private MyPatternData[] _myPatternDatas;
    [SerializeField]
    private TileGenerator2[] _tileGenerators;
    [SerializeField]
    private Transform _mainCameraContainerTransform;
    [SerializeField]
    private TileRoot _tileRoot;
    [SerializeField]
    private int _mapLevel = 1;
    private float _currPatternEndX;
    private List<MyPattern> _mapPatterns = new List<MyPattern>();
	private int _totalMyPatternIndex;
	
	public override int GetMapLevelAtLeftOfScreen()
	{
	    return _mapLevel;
	}

    /// <summary>
    /// Fills both slots with the same resource, so that pattern plays twice per cycle.
    /// </summary>
    public void SetPatternData(string patternDataName)
    {
        _myPatternDatas = new MyPatternData[2];
		for(int i=0; i<_myPatternDatas.Length; i++)
		{
	        GameObject obj = (GameObject)ResourceManager.GetResource(_patternDataPath + patternDataName);
	        _myPatternDatas[i] = obj.GetComponent<MyPatternData>();
		}
    }
    
    /// <summary>
    /// Takes effect only if called before OnStartGenerate, since LoadPatterns reads the array once
    /// there.
    /// </summary>
    public void SetPatternDatas(MyPatternData[] patternDatas)
    {
        _myPatternDatas = patternDatas;
    }

	protected override void OnStartGenerate()
	{
		foreach (TileGenerator2 tileGenerator in _tileGenerators)
        {
            tileGenerator.Init(_myPoolManager, _tileRoot);
        }
        LoadPatterns();
	    StartCoroutine("Generate");
	}

    private void LoadPatterns()
    {
        foreach (MyPatternData myPatternData in _myPatternDatas)
        {
			LoadPattern(myPatternData);
        }
    }
    
    /// <summary>
    /// Lane i draws from tile system i of each pattern, so every pattern needs one per lane.
    /// Yielding true between lanes waits a frame, spreading the lanes' work over frames.
    /// </summary>
    private IEnumerator Generate()
    {
        while (true)
        {
            foreach (MyPattern myPattern in _mapPatterns)
            {
                myPattern.Index = _totalMyPatternIndex;
                myPattern.Reset(_currPatternEndX);
                _currPatternEndX = myPattern.EndX;
                while (true)
                {
                    yield return new WaitForSeconds(_generateTerm);
                    if (_mapPatterns.Count == 0) continue;
                    // A lane returns false once it has finished its part of this pattern and keeps
                    // doing so for the same total index, so isEnded turns true only when all lanes
                    // are through.
                    bool isEnded = true;
                    for (int i = 0; i < _tileGenerators.Length; i++)
                    {
                        if (_tileGenerators[i].Generate(myPattern, i, _mainCameraContainerTransform.position.x + _generateX, _totalMyPatternIndex))
                        {
                            isEnded = false;
                        }
                        yield return true;
                    }
                    if (isEnded)
                    {
						// A new total index lets the lanes, which remember the last index they
						// finished, work on the next pattern.
						_totalMyPatternIndex++;
                        break;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Creates the runtime pattern at the running end x and advances that end by the pattern's
	/// width.
	/// </summary>
	private MyPattern LoadPattern(MyPatternData patternData)
	{
		MyPattern myPattern = new MyPattern(0, 0, 0, HeroType.none, CharacterType.none, patternData, _currPatternEndX, false);
		
		_mapPatterns.Add(myPattern);
		_currPatternEndX = myPattern.EndX;
		
		return myPattern;
	}
}
