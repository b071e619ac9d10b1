/// <summary>
/// Death causes: none is 0, then Minion through GetLeftBehind are 1 to 4.
/// </summary>
public enum DeathType
{
    none = 0,
    Minion,
    Obstacle,
    Gap,
    GetLeftBehind,
}
