/*
 * Stores a crystal amount and shows it in a label through a format string set in the Inspector;
 * Crystal returns the last value set.
 */
using UnityEngine;

public class MyUIMainLobbyCrystal : MyUI
{
    [SerializeField]
    UILabel _crystalLabel;
    [SerializeField]
    string _crystalTextFormat;

    int _crystal = 0;
    public int Crystal
    {
        get { return _crystal; }
    }

    public void SetCrystal(int crystal)
    {
        _crystal = crystal;
        _crystalLabel.text = string.Format(_crystalTextFormat, crystal);
    }
}
