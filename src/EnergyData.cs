/// <summary>
/// Pairs an energy amount with a Cash value and uses the energy amount as the key GetKey returns.
/// </summary>
public class EnergyData : SingleKeyData
{
    int _Energy;
    int _Cash;

    public EnergyData(int Energy, int Cash)
    {
        _Energy = Energy;
        _Cash = Cash;
    }

    public int Energy { get { return _Energy; } }
    public int Cash { get { return _Cash; } }

    public override object GetKey()
    {
        return _Energy;
    }
}
