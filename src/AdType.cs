/// <summary>
/// Declares no members, so only the default 0 or casts exist.
/// </summary>
public enum AdType
{
}
