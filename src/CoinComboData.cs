/// <summary>
/// Pairs a combo count with its bonus; GetKey returns the combo count, so rows are looked up by
/// Combo.
/// </summary>
public class CoinComboData : SingleKeyData
{
    int _combo;
    int _bonus;

    public CoinComboData(int combo, int bonus)
    {
        _combo = combo;
        _bonus = bonus;
    }

    public int Combo { get { return _combo; } }
    public int Bonus { get { return _bonus; } }

    public override object GetKey()
    {
        return _combo;
    }
}
