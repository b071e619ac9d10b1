/// <summary>
/// Int holder whose field keeps the form produced by intToXOR; Get passes it back through xorToINT.
/// </summary>
public class EncriptInteger : EncriptValueBase<int>
{
    int changes = 0;

    public EncriptInteger(int initNum) : base(initNum) { }

    public override int Get()
    {
        return xorToINT(changes);
    }

    public override void Set(int _numb)
    {
        changes = intToXOR(_numb);
    }

    public override void Add(int _numb)
    {
        // Add goes through Get and Set, so the field never holds a value that skipped intToXOR.
        int temp = Get();
        temp += _numb;
        Set(temp);
    }
}
