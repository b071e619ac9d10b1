/// <summary>
/// Deck slot states; NONE is 0, followed by SELECTED, UNSELECTED, BUYABLED.
/// </summary>
public enum MyDeckState
{
    NONE = 0,
    SELECTED,
    UNSELECTED,
    BUYABLED,
}
