/// <summary>
/// Integer x, y grid position held as a value type, so each copy is independent; ToString prints
/// "[Coord] x, y".
/// </summary>
public struct Coord
{
    public int x;
    public int y;

    public Coord(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override string ToString()
    {
        return string.Format("[Coord] {0}, {1}", x, y);
    }
}
