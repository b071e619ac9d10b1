/// <summary>
/// ToString() is the pool group and coin prefab name.
/// </summary>
public enum CoinType
{
    CoinB,
    CoinBS,
    CoinS,
    CoinSS,
    CoinG,
    CoinGS,
    CoinC,
    CoinCS,
}
