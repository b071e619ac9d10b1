/// <summary>
/// Base for rows with one key: GetKey returns that key as an object.
/// </summary>
public abstract class SingleKeyData : AData
{
    public abstract object GetKey();
}
