/// <summary>
/// Four event kinds, Type0 to Type3, with values 0 to 3.
/// </summary>
public enum MyEventType
{
    Type0,
    Type1,
    Type2,
    Type3,
}
