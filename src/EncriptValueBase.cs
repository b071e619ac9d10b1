/// <summary>
/// Abstract base fixing the Get, Set and Add contract for a wrapped value of type T.
/// </summary>
public abstract class EncriptValueBase<T> : EncriptXOR
{
    protected T iu;


    public abstract T Get();

    public abstract void Set(T _numb);

    public abstract void Add(T _numb);

    EncriptValueBase() { }

    public EncriptValueBase(T initNumb)
    {
        // Derived field initializers run before this base constructor, so the value Set writes
        // here is not overwritten afterward.
        Set(initNumb);
    }
}
