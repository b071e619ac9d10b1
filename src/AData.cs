/// <summary>
/// Empty abstract base type that ReadData returns for each parsed table row.
/// </summary>
public abstract class AData
{
}
