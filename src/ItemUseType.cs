/// <summary>
/// Item use kinds; Active, value 0, is the only one.
/// </summary>
public enum ItemUseType
{
    Active,
}
