/*
 * Shows a gift count badge: the label is hidden for zero or negative counts and shows the number
 * otherwise, while Count keeps the value as given.
 */
using UnityEngine;

public class MyUIMainLobbyGift : MyUI
{
    [SerializeField]
    UILabel _countBadgeLabel;
    int _count;
    public int Count
    {
        get { return _count; }
    }
    public void SetCount(int count)
    {
        _count = count;
        if (0 >= count)
        {
            _countBadgeLabel.enabled = false;
        }
        else
        {
            _countBadgeLabel.text = count.ToString();
            _countBadgeLabel.enabled = true;
        }
    }    

    void Awake()
    {
    }
}
