/// <summary>
/// Pairs a coin amount with a Cash value and uses the coin amount as the lookup key.
/// </summary>
public class CoinData : SingleKeyData
{
    int _Coin;
    int _Cash;

    public CoinData(int Coin, int Cash)
    {
        _Coin = Coin;
        _Cash = Cash;
    }

    public int Coin { get { return _Coin; } }
    public int Cash { get { return _Cash; } }

    public override object GetKey()
    {
        return _Coin;
    }
}
