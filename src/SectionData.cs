/*
 * Holds the ordered pattern names for one character at one map level, keyed by the pair of
 * CharacterType and map level. GetKey1 and GetKey2 supply the two parts that DoubleKeyData
 * combines into one DoubleKey.
 */
using UnityEngine;

public class SectionData : DoubleKeyData
{
    CharacterType _ID;
    int _MapLevel;
    string[] _patternNames;

    /// <summary>
    /// The array is stored by reference, so later changes by the caller show up here.
    /// </summary>
    public SectionData(CharacterType ID, int MapLevel, string[] patternNames)
    {
        _ID = ID;
        _MapLevel = MapLevel;
        _patternNames = patternNames;
    }

    public CharacterType ID { get { return _ID; } }
    public int MapLevel { get { return _MapLevel; } }

    public string GetPatternName(int index)
    {
        // An index past the end is logged first, and the array access still throws
        // IndexOutOfRangeException afterwards.
        if (_patternNames.Length <= index)
        {
            LogManager.LogError("SectionData.GetPatternName error. Out of index. index : " + index);
        }

        return _patternNames[index];
    }
    public int GetPatternNamesLength()
    {
        return _patternNames.Length;
    }

    /// <summary>
    /// The character type is the first part of the key and the map level the second.
    /// </summary>
    public override object GetKey1()
    {
        return _ID;
    }

    public override object GetKey2()
    {
        return _MapLevel;
    }
}
