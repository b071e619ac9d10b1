/*
 * Holds the ordered pattern names used for one map level, keyed by that level. Callers read names
 * by position, by count or through an enumerator over the stored array.
 */
using UnityEngine;
using System.Collections;

public class FeverTimeData : SingleKeyData
{
    int _MapLevel;
    string[] _patternNames;

    /// <summary>
    /// The array is kept by reference, so changes the caller makes to it later show up here.
    /// </summary>
    public FeverTimeData(int MapLevel, string[] patternNames)
    {
        _MapLevel = MapLevel;
        _patternNames = patternNames;
    }

    public int MapLevel { get { return _MapLevel; } }

    public string GetPatternName(int index)
    {
        // An index past the end is logged first, and the array access after it still throws
        // IndexOutOfRangeException; negative indexes skip the log and throw directly.
        if (_patternNames.Length <= index)
        {
            LogManager.LogError("FeverTimeData.GetPatternName error. Out of index. index : " + index);
        }

        return _patternNames[index];
    }
    public int GetPatternNamesCount()
    {
        return _patternNames.Length;
    }
    public IEnumerator GetPatternNamesEnumerator()
    {
        // The non-generic enumerator yields each name typed as object.
        return _patternNames.GetEnumerator();
    }

    public override object GetKey()
    {
        return _MapLevel;
    }
}
