/*
 * Holds up to six pattern names for one section, keyed by a string id. The constructor keeps each
 * slot as given and also builds Patterns, a list of only the slots that are not the text "0", in
 * slot order. Callers can read either the raw slots or the filtered list.
 */
using UnityEngine;
using System.Collections.Generic;

public class KSectionData : SingleKeyData
{
    string _ID;
    string _Pattern_1;
    string _Pattern_2;
    string _Pattern_3;
    string _Pattern_4;
    string _Pattern_5;
    string _Pattern_6;

    /// <summary>
    /// Each instance gets its own list from this field initializer before the constructor body
    /// runs.
    /// </summary>
    List<string> _patterns = new List<string>();

    public KSectionData(string ID, string Pattern_1, string Pattern_2, string Pattern_3, string Pattern_4, string Pattern_5, string Pattern_6)
    {
        _ID = ID;
        _Pattern_1 = Pattern_1;
        _Pattern_2 = Pattern_2;
        _Pattern_3 = Pattern_3;
        _Pattern_4 = Pattern_4;
        _Pattern_5 = Pattern_5;
        _Pattern_6 = Pattern_6;

        // The text "0" marks an empty slot; with slots a, 0, b, 0, 0, 0 Patterns becomes [a, b]
        // while Pattern_2 still returns "0".
        if (Pattern_1 != "0")
            _patterns.Add(Pattern_1);
        if (Pattern_2 != "0")
            _patterns.Add(Pattern_2);
        if (Pattern_3 != "0")
            _patterns.Add(Pattern_3);
        if (Pattern_4 != "0")
            _patterns.Add(Pattern_4);
        if (Pattern_5 != "0")
            _patterns.Add(Pattern_5);
        if (Pattern_6 != "0")
            _patterns.Add(Pattern_6);
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller that adds or removes entries changes this
    /// row.
    /// </summary>
    public List<string> Patterns { get { return _patterns; } }
    /// <summary>
    /// The raw slot getters keep "0" for empty slots, unlike Patterns.
    /// </summary>
    public string Pattern_1 { get { return _Pattern_1; } }
    public string Pattern_2 { get { return _Pattern_2; } }
    public string Pattern_3 { get { return _Pattern_3; } }
    public string Pattern_4 { get { return _Pattern_4; } }
    public string Pattern_5 { get { return _Pattern_5; } }
    public string Pattern_6 { get { return _Pattern_6; } }

    public override object GetKey()
    {
        return _ID;
    }
}
