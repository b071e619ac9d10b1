/*
 * Runtime wrapper around a MyPatternData that gives it an x span and one read cursor per tile
 * system, so the same data can be replayed along the map. The constructor copies each
 * PatternTileSystem's grid and tile list into a MyPatternTileSystem; Reset moves the span to a new
 * start and rewinds every cursor. The other fields are descriptive values set at construction,
 * apart from Index, which the generator sets on each pass.
 */
using UnityEngine;

public class MyPattern
{
    private int _index;
    private int _mapLevel;
    private int _sectionIndex;
    private int _patternIndex;
    private HeroType _heroType;
    private CharacterType _characterType;
	private MyPatternData _patternData;
	private float _startX;
	private float _endX;
	private bool _isFeverTime;
	
	private int _startIndexX;
	private int _endIndexX;
	
	private MyPatternTileSystem[] _myPatternTileSystems;
	
    /// <summary>
    /// _patternData is assigned before _endX because GetWidth reads it; with startX 20 and a width
    /// of 12, _endX is 32.
    /// </summary>
    public MyPattern(int mapLevel, int sectionIndex, int patternIndex, HeroType heroType, CharacterType characterType, MyPatternData patternData, float startX, bool isFeverTime)
    {
        _mapLevel = mapLevel;
        _sectionIndex = sectionIndex;
        _patternIndex = patternIndex;
        _heroType = heroType;
        _characterType = characterType;
		_patternData = patternData;
		_startX = startX;
		_endX = _startX + GetWidth();
		_isFeverTime = isFeverTime;
		_myPatternTileSystems = new MyPatternTileSystem[patternData.GetTileSystemsCount()];
		for(int i=0; i<_myPatternTileSystems.Length; i++)
		{
			PatternTileSystem pts = patternData.GetPatternTileSystem(i);
			_myPatternTileSystems[i] = new MyPatternTileSystem(pts.Columns, pts.Rows, pts.TileSize, pts.TileSystemDatas);
		}
    }
	
    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }
    
    public float StartX
	{
		get { return _startX; }
	}
	
	public float EndX
	{
		get { return _endX; }
	}
	
	public float GetWidth()
	{
		return _patternData.GetWidth();
	}

	public bool IsFeverTime
	{
		get { return _isFeverTime; }
	}
    public int MapLevel
    {
        get { return _mapLevel; }
    }

    public int SectionIndex
    {
        get { return _sectionIndex; }
    }

    public int PatternIndex
    {
        get { return _patternIndex; }
    }

    public HeroType HeroType
    {
        get { return _heroType; }
    }

    public CharacterType CharacterType
    {
        get { return _characterType; }
    }

    public MyPatternData MyPatternData
    {
        get { return _patternData; }
    }

    /// <summary>
    /// The index follows the order of the pattern data's tile systems, one per generator lane.
    /// </summary>
    public MyPatternTileSystem GetMyPatternTileSystem(int index)
    {
        return _myPatternTileSystems[index];
    }

    public int GetMyPatternTileSystemCount()
    {
        return _myPatternTileSystems.Length;
    }

    /// <summary>
    /// Sets the new span the same way as the constructor and zeroes both cursors, so lanes read the
    /// tile list from its first entry again.
    /// </summary>
    public void Reset(float startX)
    {
        _startX = startX;
        _endX = _startX + GetWidth();
        
        foreach (MyPatternTileSystem mpts in _myPatternTileSystems)
        {
            mpts.CurrIndexX = 0;
            mpts.CurrIndex = 0;
        }
    }
}
