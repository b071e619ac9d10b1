/*
 * Builds an endless run of level patterns and feeds their tile systems to a set of tile
 * generators. Progress works as a three-level counter: NextPattern advances the pattern index,
 * NextSection the section and NextMap the level, and each new map reshuffles hero types and
 * re-rolls character types per section. GenerateNextMap polls generator queue depth each second
 * and starts LoadMapPatternsInstance. That coroutine appends patterns until a level change, then
 * appends that level's fever-time patterns. Each appended pattern starts where the previous one
 * ended, so _mapPatterns covers contiguous x ranges that the screen-edge queries search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TilesUtils;

public class MapGeneratorByMap : MapGenerator
{
	[SerializeField]
	private MyPoolManager _myPoolManager;
	[SerializeField]
	private string	_patternDataPath;
	[SerializeField]
	private TileGenerator[] _tileGenerators;
	
	[SerializeField]
	private int		_preColumnCount;
	
	[SerializeField]
	private float	_generateTerm;
	[SerializeField]
	private int		_tileSystemQueueCountMin;
	[SerializeField]
	private HeroType[] _sectionHeroTypes;
	/// <summary>
	/// One character type per section, filled by DecideCharacterTypes from the pool matching that
	/// section's hero type. Its length is SectionNumberInMap, so _sectionHeroTypes needs at least
	/// that many entries.
	/// </summary>
	private CharacterType[] _sectionCharacterTypes = new CharacterType[Common.SectionNumberInMap];
	
	private int _mapLevel = 1;
	// Keeps counting past MapLevelMax, so a level change is still seen there.
	private int _realMapLevel = 1;
	private int _sectionIndex;
	private int _patternIndex;
	
	//test
	[SerializeField]
	private CharacterType[] _tempJumpCharacterTypes;
	[SerializeField]
	private CharacterType[] _tempSmashCharacterTypes;
	[SerializeField]
	private CharacterType[] _tempFlyCharacterTypes;
	[SerializeField]
	private int				_poolManagerInitNumber;
	
	/// <summary>
	/// Picks uniformly from the serialized jump pool, which must not be empty or the index throws.
	/// The smash and fly pickers below work the same way.
	/// </summary>
	private CharacterType GetRandomJumpCharacterType()
	{
		int index = Common.RandomInt(_tempJumpCharacterTypes.Length);
		return _tempJumpCharacterTypes[index];
	}
	
	private CharacterType GetRandomSmashCharacterType()
	{
		int index = Common.RandomInt(_tempSmashCharacterTypes.Length);
		return _tempSmashCharacterTypes[index];
	}
	
	private CharacterType GetRandomFlyCharacterType()
	{
		int index = Common.RandomInt(_tempFlyCharacterTypes.Length);
		return _tempFlyCharacterTypes[index];
	}
	
	/// <summary>
	/// Order matters. The pool is filled before any pattern loads. LoadMapPatternsInstance runs up
	/// to its first wait inside Init, so the shield pattern and one regular pattern are queued
	/// before the generators start with _preColumnCount columns and the refill loop begins.
	/// </summary>
	protected override void OnStartGenerate()
	{
		InitPool();
		Init();
		
		foreach( TileGenerator tileGenerator in _tileGenerators ) {
			tileGenerator.StartGenerate( _preColumnCount );
		}
		StartCoroutine( "GenerateNextMap" );
	}

	/// <summary>
	/// Dry run with no loading: it walks 130 pattern steps so the log from each NextPattern call
	/// shows how indices, levels and types roll over.
	/// </summary>
	protected override void OnTest()
	{
		DecideCharacterTypes();
		TestPrint();
		
		for( int i=0; i<130; ++i ){
			NextPattern();
		}
	}
	
	/// <summary>
	/// X where the next appended pattern starts; each loader sets it to the new pattern's EndX.
	/// </summary>
	private float _currPatternEndX;
	
	public override bool IsFeverTimeAtLeftOfScreen(){
		MyPattern pattern = GetPatternAtLeftOfScreen();
		if( pattern == null ){
			return false;
		}
		return pattern.IsFeverTime;
	}
	
	public override bool IsFeverTimeAtRightOfScreen(){
		MyPattern pattern = GetPatternAtRightOfScreen();
		if( pattern == null ){
			return false;
		}
		return pattern.IsFeverTime;
	}
	
	/// <summary>
	/// Last level found at each screen edge, returned when no tracked pattern contains that edge.
	/// </summary>
	private int _levelAtLeftOfScreen	= 1;
	private int _levelAtRightOfScreen	= 1;
	public override int GetMapLevelAtLeftOfScreen(){
		MyPattern pattern = GetPatternAtLeftOfScreen();
		if( pattern == null ){
			return _levelAtLeftOfScreen;
		}
		_levelAtLeftOfScreen = pattern.MapLevel;
		return pattern.MapLevel;
	}
	
	public override int GetMapLevelAtRightOfScreen(){
		MyPattern pattern = GetPatternAtRightOfScreen();
		if( pattern == null ){
			return _levelAtRightOfScreen;
		}
		_levelAtRightOfScreen = pattern.MapLevel;
		return pattern.MapLevel;
	}
	
	/// <summary>
	/// Linear scan for the first pattern whose closed range StartX..EndX contains the camera x, or
	/// null if none does. Where two patterns share a boundary x, the earlier one wins.
	/// </summary>
	public MyPattern GetPatternAtLeftOfScreen()
	{
		float x = Play.Instance.MainCameraContainerTransform.position.x;
		foreach( MyPattern pattern in _mapPatterns ){
			if( pattern.StartX <= x && x <= pattern.EndX ){
				return pattern;
			}
		}
		return null;
	}
	
	public MyPattern GetPatternAtRightOfScreen()
	{
		// The right edge is the camera x plus Common.ScreenWidth.
		float x = Common.ScreenWidth + Play.Instance.MainCameraContainerTransform.position.x;
		foreach( MyPattern pattern in _mapPatterns ){
			if( pattern.StartX <= x && x <= pattern.EndX ){
				return pattern;
			}
		}
		return null;
	}
	
	private IEnumerator GenerateNextMap()
	{
		while( true ){
			int remainCount = 0;
			// Takes the deepest queue across generators, so a refill starts only when every
			// generator has fewer than two tile systems queued.
			for( int i=0; i<_tileGenerators.Length; ++i ){
				if( _tileGenerators[i].GetTileSystemQueueCount() > remainCount ){
					remainCount = _tileGenerators[i].GetTileSystemQueueCount();
				}
			}
			
			// A refill drops only patterns the camera has passed, so patterns on screen stay
			// tracked.
			if( remainCount < 2 ){
				StartCoroutine( "LoadMapPatternsInstance" );
			}
			
			// Drops at most one passed pattern per tick, oldest first.
			if( 0 < _mapPatterns.Count ){
				MyPattern mapPattern = _mapPatterns[0];
				if( Play.Instance.MainCameraContainerTransform.position.x > mapPattern.EndX ){
					_mapPatterns.RemoveAt( 0 );
				}
			}
			yield return new WaitForSeconds( 1f );
		}
	}
	
	private void Init()
	{
		// The shield pattern is appended first, so it starts at _currPatternEndX, which is 0 on a
		// fresh generator.
		LoadShieldPatternInstance();
		StartCoroutine( "LoadMapPatternsInstance" );
	}
	
	List<MyPattern> _mapPatterns = new List<MyPattern>();
	private IEnumerator LoadMapPatternsInstance()
	{
		// Placement continues from _currPatternEndX, so pruning the list does not reset
		// positions.
		float cameraX = Play.Instance.MainCameraContainerTransform.position.x;
		_mapPatterns.RemoveAll( p => cameraX > p.EndX );
		
		// Re-rolls every section's character type from its hero type, so sections of the current
		// map that have not been loaded yet may get different characters.
		DecideCharacterTypes();
		LoadPatternInstance();
		
		// Appends up to 100 patterns, one per 1/30 s. NextPattern runs before the level check, so
		// the pattern that would open the new level is not loaded; the old level's fever-time
		// patterns are appended instead and the pass ends. Example: if a step rolls the level from
		// 2 to 3, fever data for level 2 is loaded and no level-3 pattern is queued in this pass.
		for( int i=0; i<100; ++i ){
			int oldMapLevel = _mapLevel;
			int oldRealMapLevel = _realMapLevel;
			NextPattern();
			yield return new WaitForSeconds( 1f / 30f );
			if( _realMapLevel > oldRealMapLevel ){
				LoadFeverTimePatternInstance( oldMapLevel );
				break;
			}
			
			LoadPatternInstance();
		}
	}
	
	/// <summary>
	/// Fever patterns use the raw names from FeverTimeData with no random suffix and carry no hero
	/// or character type. They are flagged as fever time, so the IsFeverTime queries report true
	/// across their x range.
	/// </summary>
	private void LoadFeverTimePatternInstance( int mapLevel )
	{
		FeverTimeData feverTimeData = DataManager.GetFeverTimeData( mapLevel );
		System.Collections.IEnumerator iter = feverTimeData.GetPatternNamesEnumerator();
		while( iter.MoveNext() ){
			string patternName = (string)iter.Current;
			LogManager.Log( LogLevel.essential, "patternName : " + patternName, null );
			GameObject patternObj = (GameObject)ResourceManager.GetResource( _patternDataPath + patternName, false );
			MyPatternData patternData = patternObj.GetComponent<MyPatternData>();
			MyPattern mPattern = new MyPattern( _mapLevel, _sectionIndex, _patternIndex, HeroType.none, CharacterType.none, patternData, _currPatternEndX, true );
			
			_mapPatterns.Add( mPattern );
			
			_currPatternEndX = mPattern.EndX;
			
			for( int i=0; i<patternData.GetTileSystemsCount(); ++i ){
				PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem( i );
				patternTileSystem.HeroType = HeroType.none;
				patternTileSystem.CharacterType = CharacterType.none;
				_tileGenerators[i].AddTileSystem( patternTileSystem );
			}
		}
	}
	
	/// <summary>
	/// Last random suffix used per base pattern name; NextMap clears it.
	/// </summary>
	private Dictionary<string, int> _patternRandomNumberDic = new Dictionary<string, int>();	//Dictionary<patternName, random number>
	private void LoadShieldPatternInstance()
	{
		SectionData sectionData = DataManager.GetSectionData( CharacterType.none, 1 );
		string patternName = sectionData.GetPatternName( 0 );
		
		int randomPaternNumber = 0;
		
		// Draws RandomInt(PatternRandomNumber) + 1 and redraws, up to 100 times, while it equals
		// the suffix stored for this name. On a differing draw the old entry is removed so the Add
		// below can store the new one.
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
		
		// The asset name is the base name plus the suffix: base "P" with suffix 3 loads
		// _patternDataPath + "P3".
		string patternAssetName = patternName + randomPaternNumber;
		_patternRandomNumberDic.Add( patternName, randomPaternNumber );
		
		LogManager.Log( LogLevel.essential, "patternName : " + patternAssetName, null );
		GameObject patternObj = (GameObject)ResourceManager.GetResource( _patternDataPath + patternAssetName, false );
		MyPatternData patternData = patternObj.GetComponent<MyPatternData>();
		// The MyPattern records the current section's hero and character types, while its tile
		// systems below take the shield section's ID.
		MyPattern mPattern = new MyPattern( _mapLevel, _sectionIndex, _patternIndex, _sectionHeroTypes[_sectionIndex], _sectionCharacterTypes[_sectionIndex], patternData, _currPatternEndX, false );
		_mapPatterns.Add( mPattern );
		
		_currPatternEndX = mPattern.EndX;
		
		// Tile system i goes to generator i, so a pattern may not have more tile systems than
		// there are generators. A section ID of 0 gives no hero type; any other ID takes the hero
		// type from that character's data.
		for( int i=0; i<patternData.GetTileSystemsCount(); ++i ){
			PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem( i );
			if( (int)sectionData.ID == 0 ){
				patternTileSystem.HeroType = HeroType.none;
			}else{
				CharacterData chData = DataManager.GetCharacterData( sectionData.ID );
				patternTileSystem.HeroType = chData.HeroType;
			}
			patternTileSystem.CharacterType = sectionData.ID;
			_tileGenerators[i].AddTileSystem( patternTileSystem );
		}
	}
	
	/// <summary>
	/// Loads the pattern for the current level, section and pattern index. It uses the same suffix
	/// retry as the shield loader, but stores no suffix afterwards.
	/// </summary>
	private void LoadPatternInstance()
	{
		SectionData sectionData = DataManager.GetSectionData( _sectionCharacterTypes[_sectionIndex], _mapLevel );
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
		
		patternName += randomPaternNumber;
		LogManager.Log( LogLevel.essential, "patternName : " + patternName, null );
		GameObject patternObj = (GameObject)ResourceManager.GetResource( _patternDataPath + patternName, false );
		MyPatternData patternData = patternObj.GetComponent<MyPatternData>();
		MyPattern mPattern = new MyPattern( _mapLevel, _sectionIndex, _patternIndex, _sectionHeroTypes[_sectionIndex], _sectionCharacterTypes[_sectionIndex], patternData, _currPatternEndX, false );
		
		_mapPatterns.Add( mPattern );
		
		_currPatternEndX = mPattern.EndX;
		
		for( int i=0; i<patternData.GetTileSystemsCount(); ++i ){
			PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem( i );
			if( (int)sectionData.ID == 0 ){
				patternTileSystem.HeroType = HeroType.none;
			}else{
				CharacterData chData = DataManager.GetCharacterData( sectionData.ID );
				patternTileSystem.HeroType = chData.HeroType;
			}
			patternTileSystem.CharacterType = sectionData.ID;
			_tileGenerators[i].AddTileSystem( patternTileSystem );
		}
	}
	
	/// <summary>
	/// Creates one pool group per prefab found under each tile path, keyed by prefab name and
	/// pre-filled with _poolManagerInitNumber instances.
	/// </summary>
	private void InitPool()
	{
		System.Collections.IEnumerator iter = PathManager.Instance.GetTilePathsEnumerator();
		while( iter.MoveNext() ){
			string path = (string)iter.Current;
			InitPool( path );
		}
	}
	
	private void InitPool( string path )
	{
		Object[] objs = Resources.LoadAll( path, typeof(GameObject) );
		for( int i=0; i<objs.Length; ++i ){
			GameObject obj = (GameObject)objs[i];
			_myPoolManager.AddGroup( obj.name, obj, _poolManagerInitNumber, MyPoolManager.PathData.ObjReleaseMode.disable );
		}
	}
	
	/// <summary>
	/// Logs the current indices and the types of four sections. The pattern name shown has a fresh
	/// random suffix, not the one actually loaded. It reads indices 0 to 3, so both type arrays
	/// need at least four entries.
	/// </summary>
	private void TestPrint()
	{
		SectionData sectionData = DataManager.GetSectionData( _sectionCharacterTypes[_sectionIndex], _mapLevel );
		
		string patternName = sectionData.GetPatternName( _patternIndex );
		int randomPaternNumber = Common.RandomInt( Common.PatternRandomNumber ) + 1;
		patternName += randomPaternNumber;
		string testStr = "Map Level : " + _mapLevel
			+ "\nSection Index : " + _sectionIndex
			+ "\nPattern Index : " + _patternIndex
			+ "\nHero Types : " + _sectionHeroTypes[0] + ", " + _sectionHeroTypes[1] + ", " + _sectionHeroTypes[2] + ", " + _sectionHeroTypes[3]
			+ "\nCharacter Types : " + _sectionCharacterTypes[0] + ", " + _sectionCharacterTypes[1] + ", " + _sectionCharacterTypes[2] + ", " + _sectionCharacterTypes[3]
			+ "\nPattern Name : " + patternName + "\n";
		LogManager.Log( LogLevel.temp, testStr, null );
	}
	
	/// <summary>
	/// _mapLevel stops at MapLevelMax, so later maps reuse the top level's data while _realMapLevel
	/// keeps rising. Hero types are reshuffled before character types because character types are
	/// chosen from them.
	/// </summary>
	private void NextMap()
	{
		++_mapLevel;
		++_realMapLevel;
		_patternRandomNumberDic.Clear();
		if( Common.MapLevelMax < _mapLevel ){
			_mapLevel = Common.MapLevelMax;
		}
		DecideHeroTypes();
		DecideCharacterTypes();
	}
	
	/// <summary>
	/// Wrapping the section index at SectionNumberInMap is what starts a new map.
	/// </summary>
	private void NextSection()
	{
		++_sectionIndex;
		if( Common.SectionNumberInMap <= _sectionIndex ){
			_sectionIndex = 0;
			NextMap();
		}
	}
	
	/// <summary>
	/// Example with PatternNumberInSection 5: index 4 becomes 5, wraps to 0 and advances the
	/// section. If the section has no pattern name at the new index, one more section step is
	/// taken; the section it lands on is not checked again.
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
		// Logs on every step, including steps taken during normal loading.
		TestPrint();
	}
	
	/// <summary>
	/// Builds a random order by inserting each type after the first at a random position. It
	/// rejects orders whose first entry equals the previous map's last entry, or that have two
	/// equal neighbours. After 100 rejected tries the old order stays and an error is logged.
	/// Example: previous order jump, smash, fly, jump rejects any new order that starts with jump.
	/// </summary>
	private void DecideHeroTypes()
	{
		int loopCount = 0;
		List<HeroType> heroTypes = new List<HeroType>();
		for( loopCount=0; loopCount<100; ++loopCount ){
			heroTypes.Clear();
			heroTypes.Add( _sectionHeroTypes[0] );
			for( int i=1; i<_sectionHeroTypes.Length; ++i ){
				int rand = Common.RandomInt( heroTypes.Count + 1 );
				heroTypes.Insert( rand, _sectionHeroTypes[i] );
			}
			
			if( _sectionHeroTypes[_sectionHeroTypes.Length - 1] == heroTypes[0] ){
				continue;
			}
			
			bool isCorrect = true;
			for( int i=1; i<_sectionHeroTypes.Length; ++i ){
				if( heroTypes[i-1] == heroTypes[i] ){
					isCorrect = false;
					break;
				}
			}
			if( isCorrect ){
				for( int i=0; i<heroTypes.Count; ++i ){
					_sectionHeroTypes[i] = heroTypes[i];
				}
				break;
			}
		}
		
		if( 100 <= loopCount ){
			LogManager.LogError( "MapGenerator.DecideHeroTypes. Couldn't decide heroTypes in 100 times." );
		}else{
			LogManager.Log( LogLevel.temp, "DecideHeroTypes loop count : " + loopCount );
		}
	}
	
	/// <summary>
	/// Hero types other than jump, smash and fly leave that section's character type unchanged.
	/// </summary>
	private void DecideCharacterTypes()
	{
		for( int i=0; i<_sectionCharacterTypes.Length; ++i ){
			switch( _sectionHeroTypes[i] ){
			case HeroType.jump:
				_sectionCharacterTypes[i] = GetRandomJumpCharacterType();
				break;
			case HeroType.smash:
				_sectionCharacterTypes[i] = GetRandomSmashCharacterType();
				break;
			case HeroType.fly:
				_sectionCharacterTypes[i] = GetRandomFlyCharacterType();
				break;
			}
		}
	}
	
	/// <summary>
	/// Queues a pattern's tile systems directly. It creates no MyPattern, does not move
	/// _currPatternEndX, sets no character type and does not check the suffix history.
	/// </summary>
	private void LoadPattern()
	{
		SectionData sectionData = DataManager.GetSectionData( _sectionCharacterTypes[_sectionIndex], _mapLevel );
		string patternName = sectionData.GetPatternName( _patternIndex );
		
		int randomPaternNumber = Common.RandomInt( Common.PatternRandomNumber ) + 1;
		patternName += randomPaternNumber;
		Debug.Log( "patternName : " + patternName );
		GameObject patternObj = (GameObject)ResourceManager.GetResource( _patternDataPath + patternName, false );
		MyPatternData patternData = patternObj.GetComponent<MyPatternData>();
		
		for( int i=0; i<patternData.GetTileSystemsCount(); ++i ){
			PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem( i );
			if( (int)sectionData.ID == 0 ){
				patternTileSystem.HeroType = HeroType.none;
			}else{
				CharacterData chData = DataManager.GetCharacterData( sectionData.ID );
				patternTileSystem.HeroType = chData.HeroType;
			}
			_tileGenerators[i].AddTileSystem( patternTileSystem );
		}
	}
	
	/// <summary>
	/// Same as LoadPattern, but always uses pattern 0 of the level-1 section data for
	/// CharacterType.none.
	/// </summary>
	private void LoadPatternShield()
	{
		SectionData sectionData = DataManager.GetSectionData( CharacterType.none, 1 );
		string patternName = sectionData.GetPatternName( 0 );
		
		int randomPaternNumber = Common.RandomInt( Common.PatternRandomNumber ) + 1;
		patternName += randomPaternNumber;
		Debug.Log( "patternName : " + patternName );
		GameObject patternObj = (GameObject)ResourceManager.GetResource( _patternDataPath + patternName, false );
		MyPatternData patternData = patternObj.GetComponent<MyPatternData>();
		
		for( int i=0; i<patternData.GetTileSystemsCount(); ++i ){
			PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem( i );
			if( (int)sectionData.ID == 0 ){
				patternTileSystem.HeroType = HeroType.none;
			}else{
				CharacterData chData = DataManager.GetCharacterData( sectionData.ID );
				patternTileSystem.HeroType = chData.HeroType;
			}
			_tileGenerators[i].AddTileSystem( patternTileSystem );
		}
	}
}
