/// <summary>
/// Float holder for the EncriptValueBase contract: Get returns the stored field, Set replaces it
/// and Add stores the sum.
/// </summary>
public class EncriptFloat : EncriptValueBase<float>
{
    float changes = 0;

    public EncriptFloat(float initNum) : base(initNum) { }

    public override float Get()
    {
        return changes;
    }

    public override void Set(float _numb)
    {
        changes = _numb;
    }

    public override void Add(float _numb)
    {
        float temp = changes + _numb;

        changes = temp;
    }
}
