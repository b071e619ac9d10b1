/// <summary>
/// Single bits: LogManager sums all values into a mask.
/// </summary>
public enum LogLevel
{
    essential = 1,
    normal = 2,
    temp = 4,
}
