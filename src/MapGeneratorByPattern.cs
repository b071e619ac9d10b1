/*
 * Drives endless map generation by counting through map level, section and pattern, and turning
 * each step into a pattern prefab whose tile systems are queued on the tile generators. At start
 * it queues one pattern from the CharacterType.none section, maps each section's hero type to a
 * configured character type, and queues the first regular pattern. It then starts the generators,
 * the mover and a polling coroutine, which queues the next pattern whenever every generator's
 * queue is shorter than _tileSystemQueueCountMin. The counters cascade: pattern wraps into
 * section, section wraps into map level, and a new map level reshuffles hero types and redoes
 * character types.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Data;
using P31.Utils;

public class MapGeneratorByPattern : MapGenerator
{
    [SerializeField]
    private MyPoolManager _myPoolManager;
    [SerializeField]
    private string _patternDataPath;

    [SerializeField]
    private TileGenerator[] _tileGenerators;
    [SerializeField]
    private TileMoveController _tileMoveController;
    [SerializeField]
    private MapBackgroundManager _mapBackgroundManager;
    [SerializeField]
    private MySectionTransition _sectionTransition;
    /// <summary>
    /// Counters for the current position; NextPattern advances them and LoadPattern reads them.
    /// _mapLevel starts at 1 and is clamped to Common.MapLevelMax.
    /// </summary>
    private int _sectionIndex;
    private int _patternIndex;
	private int _mapLevel = 1;
    [SerializeField]
    private int _preColumnCount;
    [SerializeField]
    private float _generateTerm;
    [SerializeField]
    private int _tileSystemQueueCountMin;
    /// <summary>
    /// Hero type per section index; DecideHeroTypes reorders this array in place and
    /// DecideCharacterTypes reads it.
    /// </summary>
    [SerializeField]
    private HeroType[] _sectionHeroTypes;
    /// <summary>
    /// Character type for each section, filled from _sectionHeroTypes through the three _temp
    /// character types; sized to Common.SectionNumberInMap.
    /// </summary>
    private CharacterType[] _sectionCharacterTypes = new CharacterType[Common.SectionNumberInMap];
    [SerializeField]
    private CharacterType _tempJumpCharacterType;
    [SerializeField]
    private CharacterType _tempSmashCharacterType;
    [SerializeField]
    private CharacterType _tempFlyCharacterType;
	private List<MyPattern> _mapPatterns = new List<MyPattern>();

    private void LoadMapPatternsInstance()
    {
    }

    private void LoadPatternInstance()
    {
    }

    private void InitPool()
    {
        InitPool("ShareResources/Tiles");
        InitPool("ShareResources/Item");
        InitPool("ShareResources/Obstacle");
    }

    /// <summary>
    /// Instantiates every GameObject prefab under the Resources path and registers each clone as a
    /// pool group of 10 named after its prefab.
    /// </summary>
    private void InitPool(string path)
    {
        UnityEngine.Object[] objs = Resources.LoadAll(path, typeof(GameObject));
        Debug.Log(objs.Length);
        foreach (GameObject prefab in objs)
        {
            GameObject obj = (GameObject)Instantiate(prefab);
            // Resetting the name drops the "(Clone)" suffix Unity adds, so the group key matches
            // the prefab name.
            obj.name = prefab.name;
            _myPoolManager.AddGroup(obj.name, obj, 10, MyPoolManager.PathData.ObjReleaseMode.disable);
        }
    }
	
    /// <summary>
    /// Steps the counters 130 times and logs each state without loading any pattern.
    /// </summary>
    protected override void OnTest()
    {
        DecideCharacterTypes();
        TestPrint();
        for (int i = 0; i < 130; i++)
        {
            NextPattern();
            TestPrint();
        }
    }

    private void TestPrint()
    {
        SectionData sectionData = DataManager.GetSectionData(_sectionCharacterTypes[_sectionIndex], _mapLevel);
        string prefabName = sectionData.GetPatternName(_patternIndex);
        // Builds the name the same way LoadPattern does, with a separately drawn suffix.
        int i = Common.RandomInt(Common.PatternRandomNumber) + 1;
        string randomName = prefabName + i;

        // Reads indices 0 to 3 of both type arrays, so each needs at least four entries.
        string str = "Map Level : " + _mapLevel + "\nSection Index : " + _sectionIndex + "\nPattern Index : " + _patternIndex
            + "\nHero Types : " + _sectionHeroTypes[0] + ", " + _sectionHeroTypes[1] + ", " + _sectionHeroTypes[2] + ", " + _sectionHeroTypes[3]
            + "\nCharacter Types : " + _sectionCharacterTypes[0] + ", " + _sectionCharacterTypes[1] + ", " + _sectionCharacterTypes[2] + ", " + _sectionCharacterTypes[3]
            + "\nPattern Name : " + randomName + "\n";
        LogManager.Log(LogLevel.temp, str, null);
    }

    /// <summary>
    /// Init runs first so the generators' queues already hold the opening patterns when
    /// StartGenerate begins consuming them.
    /// </summary>
    protected override void OnStartGenerate()
    {
        Init();
        foreach (TileGenerator tileGenerator in _tileGenerators)
        {
            tileGenerator.StartGenerate(_preColumnCount);
        }
        _tileMoveController.StartMove();
        // Started by name, so StopCoroutine("GenerateMap") is the way to stop it.
        StartCoroutine("GenerateMap");
    }

    private void Init()
    {
        LoadPatternShield();
        DecideCharacterTypes();
        LoadPattern();
    }

    private IEnumerator GenerateMap()
    {
        while (true)
        {
            // Takes the largest queue length over all generators; a pattern is queued only when
            // even the fullest queue is below the minimum, and at most one per _generateTerm wait.
            int tileSystemQueueCount = 0;
            foreach (TileGenerator tileGenerator in _tileGenerators)
            {
                int count = tileGenerator.GetTileSystemQueueCount();
                if (count > tileSystemQueueCount)
                {
                    tileSystemQueueCount = count;
                }
            }

            if (tileSystemQueueCount < _tileSystemQueueCountMin)
            {
                // Counters advance before LoadPattern, so the pattern queued is the one after the
                // last queued.
                NextPattern();
                TestPrint();
                LoadPattern();
            }

            yield return new WaitForSeconds(_generateTerm);
        }
    }

    /// <summary>
    /// Once the level reaches Common.MapLevelMax it stays there, but each further map still
    /// reshuffles hero types and redoes character types.
    /// </summary>
    private void NextMap()
    {
        _mapLevel++;
        if (Common.MapLevelMax < _mapLevel)
        {
            _mapLevel = Common.MapLevelMax;
        }
        DecideHeroTypes();
        DecideCharacterTypes();
    }

    /// <summary>
    /// Wraps the section index at Common.SectionNumberInMap and moves to the next map when it does.
    /// </summary>
    private void NextSection()
    {
        _sectionIndex++;
        if (Common.SectionNumberInMap <= _sectionIndex)
        {
            _sectionIndex = 0;
            NextMap();
        }
    }

    /// <summary>
    /// Wraps at Common.PatternNumberInSection; for example with 3 patterns per section, index 2
    /// steps to 0 and the section advances.
    /// </summary>
    private void NextPattern()
    {
        _patternIndex++;
        if (Common.PatternNumberInSection <= _patternIndex)
        {
            _patternIndex = 0;
            NextSection();
        }
    }

    /// <summary>
    /// Tries up to 100 random orderings of _sectionHeroTypes and keeps the first with no two equal
    /// neighbours; if none is found the array keeps its old order and an error is logged.
    /// </summary>
    private void DecideHeroTypes()
    {
        int i = 0;
        List<HeroType> list = new List<HeroType>();
        for (i = 0; i < 100; i++)
        {
            list.Clear();
            list.Add(_sectionHeroTypes[0]);
            for (int j = 1; j < _sectionHeroTypes.Length; j++)
            {
                // Inserting each remaining entry at a random slot among list.Count + 1 positions
                // builds a random ordering around entry 0.
                int randomIndex = Common.RandomInt(list.Count + 1);
                list.Insert(randomIndex, _sectionHeroTypes[j]);
            }
            bool isGood = true;
            // Adjacent check: for jump, jump, fly, smash the pair at positions 0 and 1 rejects the
            // attempt.
            for (int j = 1; j < _sectionHeroTypes.Length; j++)
            {
                if (list[j - 1] == list[j])
                {
                    isGood = false;
                    break;
                }
            }
            if (isGood)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    _sectionHeroTypes[j] = list[j];
                }
                break;
            }
        }
        // i reaches 100 only when the loop ran out without a break; a success leaves i at the
        // attempt number.
        if (100 <= i)
        {
            LogManager.LogError("MapGenerator.DecideHeroTypes. Couldn't decide heroTypes in 100 times.", null);
        }
        else
        {
            LogManager.Log(LogLevel.temp, "DecideHeroTypes loop count : " + i, null);
        }
    }

    /// <summary>
    /// Only jump, smash and fly map to a character type; any other hero type leaves that section's
    /// entry as it was. The loop runs over _sectionCharacterTypes, so _sectionHeroTypes must be at
    /// least that long.
    /// </summary>
    private void DecideCharacterTypes()
    {
        for (int i = 0; i < _sectionCharacterTypes.Length; i++)
        {
            switch (_sectionHeroTypes[i])
            {
                case HeroType.jump:
                    _sectionCharacterTypes[i] = _tempJumpCharacterType;
                    break;
                case HeroType.smash:
                    _sectionCharacterTypes[i] = _tempSmashCharacterType;
                    break;
                case HeroType.fly:
                    _sectionCharacterTypes[i] = _tempFlyCharacterType;
                    break;
            }
        }
    }

    /// <summary>
    /// Loads the prefab for the current section, map level and pattern index and queues its tile
    /// systems, tile system i onto generator i, so the prefab must not have more tile systems than
    /// there are generators.
    /// </summary>
    private void LoadPattern()
    {
        SectionData sectionData = DataManager.GetSectionData(_sectionCharacterTypes[_sectionIndex], _mapLevel);
        string prefabName = sectionData.GetPatternName(_patternIndex);
        // The suffix is Common.RandomInt's result plus 1; with a pattern name "P" and a result of
        // 2 the resource loaded is _patternDataPath + "P3".
        int i = Common.RandomInt(Common.PatternRandomNumber) + 1;
        string randomName = prefabName + i;
        Debug.Log("patternName : " + randomName);
        GameObject obj = (GameObject)ResourceManager.GetResource(_patternDataPath + randomName);
        MyPatternData patternData = obj.GetComponent<MyPatternData>();
        // i is reused here as the tile system index after building the name.
        for (i = 0; i < patternData.GetTileSystemsCount();i++ )
        {
            PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem(i);
            // The hero type is written onto the PatternTileSystem component of the loaded resource
            // itself: none for a section whose ID is CharacterType.none, otherwise the hero type
            // of that character.
            if (sectionData.ID == CharacterType.none)
            {
                patternTileSystem.HeroType = HeroType.none;
            }
            else
            {
                CharacterData characterData = DataManager.GetCharacterData(sectionData.ID);
                patternTileSystem.HeroType = characterData.HeroType;
            }
            _tileGenerators[i].AddTileSystem(patternTileSystem);
        }
    }
    
    /// <summary>
    /// Same steps as LoadPattern but always for pattern 0 of the CharacterType.none section at
    /// level 1; Init calls it first, so its tile systems sit ahead of the first regular pattern in
    /// every queue.
    /// </summary>
    private void LoadPatternShield()
    {
        SectionData sectionData = DataManager.GetSectionData(CharacterType.none, 1);
        string prefabName = sectionData.GetPatternName(0);
        int i = Common.RandomInt(Common.PatternRandomNumber) + 1;
        string randomName = prefabName + i;
        Debug.Log("patternName : " + randomName);
        GameObject obj = (GameObject)ResourceManager.GetResource(_patternDataPath + randomName);
        MyPatternData patternData = obj.GetComponent<MyPatternData>();
        for (i = 0; i < patternData.GetTileSystemsCount(); i++)
        {
            PatternTileSystem patternTileSystem = patternData.GetPatternTileSystem(i);
            if (sectionData.ID == CharacterType.none)
            {
                patternTileSystem.HeroType = HeroType.none;
            }
            else
            {
                CharacterData characterData = DataManager.GetCharacterData(sectionData.ID);
                patternTileSystem.HeroType = characterData.HeroType;
            }
            _tileGenerators[i].AddTileSystem(patternTileSystem);
        }
    }

    private void Update()
    {
    }
}
