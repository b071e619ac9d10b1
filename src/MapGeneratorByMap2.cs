/*
 * Places patterns lazily against the camera rather than by generator queue depth. OnStartGenerate
 * sizes the section array and loads the starting character's shield patterns and a first run of
 * patterns synchronously. It then starts two coroutines: LoadMap appends more patterns and trims
 * passed ones, and Generate asks each TileGenerator2 to build the current pattern up to a distance
 * ahead of the camera. _mapPatterns and _currMyPatternIndex are shared by both loops and by
 * GetPatternAt. Section characters come from the relay deck, and each level takes its section
 * count from _sectionNumbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TilesUtils;

public class MapGeneratorByMap2 : MapGenerator
{
	[SerializeField]
	private string	_patternDataPath;
	[SerializeField]
	private MyPoolManager _myPoolManager;
	
	[SerializeField]
	private float	_generateTerm = 0.05f;
	[SerializeField]
	private float	_loadMapTerm = 2f;
	[SerializeField]
	private float	_loadPatternTerm = 0.1f;
	[SerializeField]
	private float	_generateX		= 1000f;
	
	/// <summary>
	/// Section count per map level, with level 1 at index 0; it needs an entry for every level
	/// reached. The largest value sets the size of _sectionCharacterTypes.
	/// </summary>
	[SerializeField] private int[] _sectionNumbers;
	private CharacterType[] _sectionCharacterTypes;
	
	private int _mapLevel = 1;
	public int MapLevel
	{
		get { return _mapLevel; }
	}
	private int _realMapLevel = 1;
	public int RealMapLevel
	{
		get { return _realMapLevel; }
	}
	
	/// <summary>
	/// Level before the latest NextMap call; DecideCharacterTypes reads it to find the previous
	/// map's last section.
	/// </summary>
	private int _oldMapLevel	= 0;
	
	private int _sectionIndex;
	public int SectionIndex
	{
		get { return _sectionIndex; }
	}
	
	private int _patternIndex;
	public int PatternIndex
	{
		get { return _patternIndex; }
	}
	
	/// <summary>
	/// Start x for the next appended pattern.
	/// </summary>
	private float _currPatternEndX;
	
	[SerializeField]
	private TileGenerator2[] _tileGenerators;
	
	private void InitPool()
	{
		System.Collections.IEnumerator iter = PathManager.Instance.GetTilePathsEnumerator();
		while( iter.MoveNext() ){
			string path = (string)iter.Current;
			InitPool( path );
		}
	}
	
	/// <summary>
	/// One pool group per prefab under the path, keyed by prefab name, with 5 instances each.
	/// </summary>
	private void InitPool( string path )
	{
		Object[] objs = Resources.LoadAll( path, typeof(GameObject) );
		for( int i=0; i<objs.Length; ++i ){
			GameObject obj = (GameObject)objs[i];
			_myPoolManager.AddGroup( obj.name, obj, 5, MyPoolManager.PathData.ObjReleaseMode.disable );
		}
	}
	
	/// <summary>
	/// Both lookups report none when no tracked pattern covers x.
	/// </summary>
	public override HeroType GetHeroTypeAt(float x)
	{
		MyPattern mPattern = GetPatternAt( x );
		if( mPattern == null ){
			return HeroType.none;
		}
		return mPattern.HeroType;
	}
	
	public override CharacterType GetCharacterTypeAt(float x)
	{
		MyPattern mPattern = GetPatternAt( x );
		if( mPattern == null ){
			return CharacterType.none;
		}
		return mPattern.CharacterType;
	}
	
	/// <summary>
	/// Caches the last level found, so the value holds while the camera x lies outside every
	/// tracked pattern.
	/// </summary>
	public override int GetMapLevelAtLeftOfScreen()
	{
		MyPattern pattern = GetPatternAt( Play.Instance.MainCameraContainerTransform.position.x );
		if( pattern != null ){
			_mapLevelAtLeftOfScreen = pattern.MapLevel;
		}
		return _mapLevelAtLeftOfScreen;
	}
	
	int _mapLevelAtLeftOfScreen	= 1;
	public int MapLevelAtLeftOfScreen
	{
		get { return _mapLevelAtLeftOfScreen; }
	}
	
	/// <summary>
	/// Scans from one before the pattern being generated, so earlier patterns are never returned
	/// even if still listed. Example: with _currMyPatternIndex 3 the scan starts at 2, and at 0 it
	/// starts at 0. The first match wins on shared boundaries.
	/// </summary>
	public override MyPattern GetPatternAt( float x )
	{
		int startIndex = _currMyPatternIndex-1;
		if( startIndex < 0 ){
			startIndex = 0;
		}
		for( int i=startIndex; i<_mapPatterns.Count; ++i ){
			if( _mapPatterns[i].StartX <= x && x <= _mapPatterns[i].EndX ){
				return _mapPatterns[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Order matters. The character array must exist before InitCharacterTypes fills it, and
	/// generators are initialised before any generation. Shield patterns load first, so on a fresh
	/// generator they start at x 0.
	/// </summary>
	protected override void OnStartGenerate()
	{
		int maxSectionNumber = 0;
		foreach( int number in _sectionNumbers ){
			if( number > maxSectionNumber ){
				maxSectionNumber = number;
			}
		}
		
		_sectionCharacterTypes = new CharacterType[maxSectionNumber];
		
		foreach( TileGenerator2 tileGenerator in _tileGenerators ){
			tileGenerator.Init( _myPoolManager, _tileRoot );
		}
		
		LoadShieldPattern();
		InitCharacterTypes();
		LoadMapInstantly();
		
		StartCoroutine( "LoadMap" );
		StartCoroutine( "Generate" );
	}
	
	/// <summary>
	/// Synchronous form of LoadMapPatterns used at start, with no waits. On a level change the new
	/// level's fever patterns are appended, skipping empty names, and the loop ends.
	/// </summary>
	private void LoadMapInstantly()
	{
		MyPattern nextMyPattern = LoadHeroPattern();
		
		for( int i=0; i<100; ++i ){
			int oldMapLevel = _realMapLevel;
			NextPattern();
			if( _realMapLevel > oldMapLevel ){
				FeverTimeData feverTimeData = DataManager.GetFeverTimeData( _mapLevel );
				System.Collections.IEnumerator enPatternName = feverTimeData.GetPatternNamesEnumerator();
				while( enPatternName.MoveNext() ){
					string patternAssetName = (string)enPatternName.Current;
					if( string.Empty == patternAssetName ){
						continue;
					}
					nextMyPattern = LoadPattern( patternAssetName, HeroType.none, CharacterType.none, true );
				}
				break;
			}
			nextMyPattern = LoadHeroPattern();
		}
	}
	
	[SerializeField]
	private Transform _mainCameraContainerTransform;
	[SerializeField]
	private TileRoot _tileRoot;

	private IEnumerator LoadMap()
	{
		while( true ){
			// Refills when fewer than two patterns are left, and trims the generated ones that
			// end before the camera, shifting the current index to match.
			if( _mapPatterns.Count - _currMyPatternIndex < 2 ){
				// StartCoroutine runs LoadMapPatterns up to its first wait right away, so one hero
				// pattern is appended at the end before the trim below, which removes only from
				// the front.
				StartCoroutine( "LoadMapPatterns" );
				int removeCount = _currMyPatternIndex;
				float cameraX = _mainCameraContainerTransform.position.x;
				// Counts back from the current index while the earlier pattern still reaches the
				// camera. Example: at index 3, pattern 2 ends past the camera and pattern 1 before
				// it, so removeCount becomes 2, indices 0 and 1 go, and the index becomes 1.
				while( removeCount > 0 && _mapPatterns[removeCount-1].EndX >= cameraX ){
					--removeCount;
				}
				_mapPatterns.RemoveRange( 0, removeCount );
				_currMyPatternIndex -= removeCount;
			}
			yield return new WaitForSeconds( _loadMapTerm );
		}
	}
	
	/// <summary>
	/// List position of the pattern Generate is building, shifted when LoadMap trims; the total
	/// below counts finished patterns and is never reduced.
	/// </summary>
	private int _currMyPatternIndex;
	private int _totalMyPatternIndex;
	
	Dictionary<string, int> _patternRandomNumberDic = new Dictionary<string, int>();	//Dictionary<patternName, random number>
	List<MyPattern> _mapPatterns = new List<MyPattern>();
	/// <summary>
	/// Appends a hero pattern at once, then one more per _loadPatternTerm for up to 100 steps. On a
	/// level change the new level's fever patterns are appended one per frame and the pass ends;
	/// LoadPattern skips empty names.
	/// </summary>
	private IEnumerator LoadMapPatterns()
	{
		Play.Instance.PlayInfo.ResetCoinGroupInfo();
		MyPattern nextMyPattern = LoadHeroPattern();
		
		for( int i=0; i<100; ++i ){
			yield return new WaitForSeconds( _loadPatternTerm );
			
			int oldMapLevel = _realMapLevel;
			NextPattern();
			if( _realMapLevel > oldMapLevel ){
				//if fever time starts
				FeverTimeData feverTimeData = DataManager.GetFeverTimeData( _mapLevel );
				System.Collections.IEnumerator enPatternName = feverTimeData.GetPatternNamesEnumerator();
				while( enPatternName.MoveNext() ){
					string patternAssetName = (string)enPatternName.Current;
					nextMyPattern = LoadPattern( patternAssetName, HeroType.none, CharacterType.none, true );
					yield return true;
				}
				break;
			}
			
			nextMyPattern = LoadHeroPattern();
		}
	}
	
	/// <summary>
	/// A generator's Generate returns true while it still has work for this pattern, and the
	/// pattern advances only when none do. Yielding after each generator spreads the work over
	/// frames. The pattern's Index is set to the running total, which trimming does not change.
	/// </summary>
	private IEnumerator Generate()
	{
		while( true ){
			yield return new WaitForSeconds( _generateTerm );
			if( 0 == _mapPatterns.Count ){
				continue;
			}
			
			// Waits once every loaded pattern is built, until LoadMap appends more.
			if( _currMyPatternIndex >= _mapPatterns.Count ){
				Debug.Log( _currMyPatternIndex );
				continue;
			}
			
			MyPattern curMyPattern = _mapPatterns[_currMyPatternIndex];
			curMyPattern.Index = _totalMyPatternIndex;
			
			//ground genrate
			bool isEnded = true;
			
			for( int i=0; i<_tileGenerators.Length; ++i ){
				if( _tileGenerators[i].Generate( curMyPattern, i, _mainCameraContainerTransform.position.x + _generateX, _totalMyPatternIndex ) ){
					isEnded = false;
				}
				yield return true;
			}
			
			if( isEnded ){
				++_currMyPatternIndex;
				++_totalMyPatternIndex;
			}
		}
	}
	
	/// <summary>
	/// Levels are 1-based, so level 1 reads _sectionNumbers[0].
	/// </summary>
	private int GetSectionNumber( int mapLevel )
	{
		return _sectionNumbers[mapLevel-1];
	}
	
	private void NextMap()
	{
		_oldMapLevel = _mapLevel;
		++_mapLevel;
		++_realMapLevel;
		if( Common.MapLevelMax < _mapLevel ){
			_mapLevel = Common.MapLevelMax;
		}
		DecideCharacterTypes();
	}
	
	private void NextSection()
	{
		// The suffix history is cleared per section, so suffix repeats are avoided only within a
		// section.
		_patternRandomNumberDic.Clear();
		++_sectionIndex;
		int sectionLength = GetSectionNumber( _mapLevel );
		if( sectionLength <= _sectionIndex ){
			_sectionIndex = 0;
			NextMap();
		}
	}
	
	/// <summary>
	/// Same roll-over as the other generator, except that the section count depends on the level.
	/// An empty or missing name at the new index forces one more section step, which is not checked
	/// again.
	/// </summary>
	private void NextPattern()
	{
		++_patternIndex;
		if( Common.PatternNumberInSection <= _patternIndex ){
			_patternIndex = 0;
			NextSection();
		}
		
		SectionData sectionData = DataManager.GetSectionData( _sectionCharacterTypes[_sectionIndex], _mapLevel );
		string patternName = sectionData.GetPatternName( _patternIndex );
		
		if( patternName == null || string.Empty == patternName ){
			_patternIndex = 0;
			NextSection();
		}
	}
	
	/// <summary>
	/// Shuffles the relay deck list in place and gives section i the character of deck entry i. The
	/// deck needs at least as many units as level 1 has sections, and agents are not filtered here.
	/// </summary>
	private void InitCharacterTypes()
	{
		int sectionLength = GetSectionNumber( _mapLevel );
		List<RelayDeckUnit> relayDeckUnitList = Play.Instance.PlayDataController.RelayDeckUnitList;
		relayDeckUnitList.Shuffle<RelayDeckUnit>();
		for( int i=0; i<sectionLength; ++i ){
			_sectionCharacterTypes[i] = relayDeckUnitList[i]._characterType;
		}
	}
	
	/// <summary>
	/// Must run after NextMap sets _oldMapLevel, because at its initial 0 the lookup would read
	/// _sectionNumbers[-1]. The array is sized to the largest section count, so the previous map's
	/// last entry is still there. Example: a previous level with 3 sections gives index 2, and the
	/// new first section avoids that type.
	/// </summary>
	private void DecideCharacterTypes()
	{
		//fix prev types
		int prevSectionLength = GetSectionNumber( _oldMapLevel );
		int index =  prevSectionLength - 1;
		CharacterType lastChType = _sectionCharacterTypes[index];
		_sectionCharacterTypes[0] = GetRandomCharacterType( lastChType );
		
		//decide new types
		int sectionLength = GetSectionNumber( _mapLevel );
		for( int i=1; i<sectionLength; ++i ){
			_sectionCharacterTypes[i] = GetRandomCharacterType( _sectionCharacterTypes[i-1] );
		}
	}
	
	/// <summary>
	/// Makes up to 100 uniform draws from the relay deck and takes the first that differs from the
	/// previous type and is not an agent. If none qualifies, the last draw is returned as is.
	/// </summary>
	private CharacterType GetRandomCharacterType( CharacterType lastCharacterType )
	{
		CharacterType newType = CharacterType.none;
		
		List<RelayDeckUnit> relayDeckUnitList = Play.Instance.PlayDataController.RelayDeckUnitList;
		
		for( int j=0; j<100; ++j ){
			int index = Common.RandomInt( relayDeckUnitList.Count );
			newType = relayDeckUnitList[index]._characterType;
			if( newType != lastCharacterType && !IsAgent( newType ) ){
				return newType;
			}
		}
		
		return newType;
	}
	
	/// <summary>
	/// An agent is a character whose data has no hero type; a character with no data does not count
	/// as an agent.
	/// </summary>
	private bool IsAgent( CharacterType chType )
	{
		CharacterData chData = DataManager.GetCharacterData( chType );
		if( chData == null ){
			return false;
		}
		return chData.HeroType == HeroType.none;
	}
	
	/// <summary>
	/// Redraws the suffix while it matches the one stored for this name in the current section,
	/// then stores the new one. The asset name is the base name plus the suffix, so base "P" and
	/// suffix 2 give "P2".
	/// </summary>
	private MyPattern LoadHeroPattern()
	{
		CharacterType chType = _sectionCharacterTypes[_sectionIndex];
		CharacterData heroData = DataManager.GetCharacterData( chType );
		SectionData sectionData = DataManager.GetSectionData( chType, _mapLevel );
		
		string patternName = sectionData.GetPatternName( _patternIndex );
		
		int randomPaternNumber = 0;
		
		for( int i=0; i<100; ++i ){
			randomPaternNumber = Common.RandomInt( Common.PatternRandomNumber ) + 1;
			if( _patternRandomNumberDic.ContainsKey( patternName ) ){
				int oldNumber = _patternRandomNumberDic[patternName];
				if( oldNumber == randomPaternNumber ){
					continue;
				}
				_patternRandomNumberDic.Remove( patternName );
			}
			
			break;
		}
		
		_patternRandomNumberDic.Add( patternName, randomPaternNumber );
		
		string patternAssetName = patternName + randomPaternNumber;
	    return LoadPattern( patternAssetName, heroData.HeroType, chType, false );
	}
	
	/// <summary>
	/// Returns null and appends nothing for an empty name or a missing resource. Otherwise the
	/// pattern starts at _currPatternEndX, and the end moves to its EndX.
	/// </summary>
	private MyPattern LoadPattern( string patternAssetName, HeroType heroType, CharacterType characterType, bool isFeverTime )
	{
		Debug.Log( "patternName : " + patternAssetName );
		if( string.Empty == patternAssetName ){
			return null;
		}
		
		GameObject patternObj = (GameObject)ResourceManager.GetResource( _patternDataPath + patternAssetName, false );
		if( null == patternObj ){
			return null;
		}
		
		MyPatternData patternData = patternObj.GetComponent<MyPatternData>();
		MyPattern myPattern = new MyPattern( _mapLevel, _sectionIndex, _patternIndex, heroType, characterType, patternData, _currPatternEndX, isFeverTime );
		_mapPatterns.Add( myPattern );
		_currPatternEndX = myPattern.EndX;
	    return myPattern;
	}
	
	/// <summary>
	/// Loads one pattern for each name in the start character's level-1 section data, each with a
	/// random suffix, no repeat check and no hero type.
	/// </summary>
	private void LoadShieldPattern()
	{
		CharacterType chType = Play.Instance.PlayDataController.StartCharacterType;
		SectionData sectionData = DataManager.GetSectionData( chType, 1 );
		
		for( int j=0; j<sectionData.GetPatternNamesLength(); ++j ){
			string patternName = sectionData.GetPatternName( j );
			int randomPaternNumber = Common.RandomInt( Common.PatternRandomNumber ) + 1;
			string patternAssetName = patternName + randomPaternNumber;
			LoadPattern( patternAssetName, HeroType.none, chType, false );
		}
	}
}
