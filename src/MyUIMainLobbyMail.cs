/*
 * Stores the mail count and shows it as a badge label, hiding the badge when the count is zero or
 * less.
 */
using UnityEngine;

public class MyUIMainLobbyMail : MyUI
{
    [SerializeField]
    private UILabel _countBadgeLabel;

    private int _count;

    public int Count
    {
        get { return _count; }
    }

    public void SetCount(int count)
    {
        _count = count;
        // A count of 0 or -1 hides the badge, and 5 shows "5"; Count keeps the value either way.
        if (0 >= count) {
            _countBadgeLabel.enabled = false;
        }
        else {
            _countBadgeLabel.text = count.ToString();
            _countBadgeLabel.enabled = true;
        }
    }

    private void Awake()
    {
    }
}
