/*
 * Stores a gold amount and shows it in a label through a format string set in the Inspector; Gold
 * returns the last value set.
 */
using UnityEngine;

public class MyUIMainLobbyGold : MyUI
{
    [SerializeField]
    UILabel _goldLabel;
    [SerializeField]
    string _goldTextFormat;

    int _gold = 0;
    public int Gold
    {
        get { return _gold; }
    }

    public void SetGold(int gold)
    {
        _gold = gold;
        _goldLabel.text = string.Format(_goldTextFormat, gold);       
    }
}
