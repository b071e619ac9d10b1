/// <summary>
/// Gives a row two keys and combines them into one DoubleKey through GetKey, calling GetKey1 first
/// and GetKey2 second.
/// </summary>
public abstract class DoubleKeyData : AData
{
    public abstract object GetKey1();
    public abstract object GetKey2();

    public DoubleKey GetKey()
    {
        return new DoubleKey(GetKey1(), GetKey2());
    }
}
