/*
 * Fills the tile generators once with a fixed inspector list of pattern data, repeated _loopCount
 * times, and then starts them; nothing refills the queues later. Each pattern's tile system i goes
 * to generator i. The map level is a serialized value reported as the level at the left of the
 * screen.
 */
using UnityEngine;
using System.Collections;
using Data;
using P31.Utils;

public class MapGeneratorBySelected : MapGenerator
{
    [SerializeField]
    private MyPoolManager _myPoolManager;
    [SerializeField]
    private string _patternDataPath;

    [SerializeField]
    private TileGenerator[] _tileGenerators;
    [SerializeField]
    private int _preColumnCount;
    [SerializeField]
    private float _generateTerm;
    [SerializeField]
    private int _tileSystemQueueCountMin;
    [SerializeField]
    private int _poolManagerInitNumber;
    [SerializeField]
    private MyPatternData[] _myPatternDatas;
    [SerializeField]
    private int _loopCount = 20;
    [SerializeField]
    private int _mapLevel = 1;

    public override int GetMapLevelAtLeftOfScreen()
    {
        return _mapLevel;
    }

    protected override void OnStartGenerate()
    {
        Init();
        foreach (TileGenerator tileGenerator in _tileGenerators)
        {
            tileGenerator.StartGenerate(_preColumnCount);
        }
    }

    protected override void OnTest()
    {
        Debug.Log("No needs");
    }

    private void Init()
    {
        LoadMapPatternsInstance();
    }

    /// <summary>
    /// Queues the list in order on each pass; with _loopCount 20 and patterns A and B the queues
    /// receive A, B, A, B and so on, 40 patterns in all.
    /// </summary>
    private void LoadMapPatternsInstance()
    {
        for (int i = 0; i < _loopCount; i++)
        {
            foreach (MyPatternData patternData in _myPatternDatas)
            {
                LoadPatternInstance(patternData);
            }
        }
    }

    /// <summary>
    /// A pattern must have no more tile systems than there are generators.
    /// </summary>
    private void LoadPatternInstance(MyPatternData patternData)
    {
        for (int i = 0; i < patternData.GetTileSystemsCount(); i++)
        {
            PatternTileSystem tileSystem = patternData.GetPatternTileSystem(i);
            _tileGenerators[i].AddTileSystem(tileSystem);
        }

    }
    
    private void InitPool()
    {
        System.Collections.IEnumerator paths = PathManager.Instance.GetTilePathsEnumerator();
        while (paths.MoveNext())
        {
            string path = (string)paths.Current;
            InitPool(path);
        }
    }

    /// <summary>
    /// Registers each prefab itself as a pool group keyed by its name, with _poolManagerInitNumber
    /// objects to start; the paths come from PathManager's tile path enumerator.
    /// </summary>
    private void InitPool(string path)
    {
        UnityEngine.Object[] objs = Resources.LoadAll(path, typeof(GameObject));
        foreach (GameObject prefab in objs)
        {
            _myPoolManager.AddGroup(prefab.name, prefab, _poolManagerInitNumber, MyPoolManager.PathData.ObjReleaseMode.disable);
        }
    }
}
