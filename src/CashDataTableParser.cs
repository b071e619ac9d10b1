/// <summary>
/// Turns one row's tokens into a CashData, reading the first token as Cash and the second as Price,
/// both parsed as ints.
/// </summary>
public class CashDataTableParser : ADataTableParser
{
    public CashDataTableParser() : base() { }

    protected override AData ReadData(string[] tokens)
    {
        int tokenIndex = 0;

        int Cash = (int)Common.Parse(typeof(int), tokens[tokenIndex++]);
        int Price = (int)Common.Parse(typeof(int), tokens[tokenIndex++]);

        CashData data = new CashData(Cash, Price);

        return data;
    }
}
