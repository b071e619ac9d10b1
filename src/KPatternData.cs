/*
 * Picks one of three patterns at random with weights given as ratios, and builds the chosen
 * pattern's full name by putting the chosen field in place of the text after the last underscore
 * of the row id. The ratios are meant to add up within the 1 to 99 draw; any draw past their sum
 * falls back to the first pattern.
 */
using UnityEngine;

public class KPatternData : SingleKeyData
{
    string _ID;
    string _Pattern1;
    int _Pattern1_Ratio;
    string _Pattern2;
    int _Pattern2_Ratio;
    string _Pattern3;
    int _Pattern3_Ratio;

    public KPatternData(string ID, string Pattern1, int Pattern1_Ratio, string Pattern2, int Pattern2_Ratio, string Pattern3, int Pattern3_Ratio)
    {
        _ID = ID;
        _Pattern1 = Pattern1;
        _Pattern1_Ratio = Pattern1_Ratio;
        _Pattern2 = Pattern2;
        _Pattern2_Ratio = Pattern2_Ratio;
        _Pattern3 = Pattern3;
        _Pattern3_Ratio = Pattern3_Ratio;
    }

    public string RandomPattern
    {
        get
        {
            // Unity's integer Random.Range excludes the upper bound, so the draw is 1 to 99; with
            // ratios 50, 30 and 20, draws 1 to 49 pick Pattern1, 50 to 79 Pattern2 and 80 to 99
            // Pattern3.
            int randomIndex = Random.Range(1, 100);

            if (randomIndex < _Pattern1_Ratio)
                return GetRealPatternName(_Pattern1);
            else if (randomIndex < _Pattern1_Ratio + _Pattern2_Ratio)
                return GetRealPatternName(_Pattern2);
            else if (randomIndex < _Pattern1_Ratio + _Pattern2_Ratio + _Pattern3_Ratio)
                return GetRealPatternName(_Pattern3);

            // Reached when the draw is not below the ratio sum, for example every draw of 60 or
            // more when the ratios add up to 60.
            return GetRealPatternName(_Pattern1);
        }
    }

    string GetRealPatternName(string fieldName)
    {
        // With id A_B_C and field D the result is A_B_D; an id with no underscore gives -1 here,
        // so the field name is returned on its own.
        int t1Index = _ID.LastIndexOf("_");

        // Only the text after the last underscore is swapped; earlier segments stay as they are.
        return _ID.Substring(0, t1Index + 1) + fieldName;
    }

    public override object GetKey()
    {
        return _ID;
    }
}
