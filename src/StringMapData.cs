/// <summary>
/// Maps an int id to text; Data is fetched on each read by passing the id, as a decimal string, to
/// Localization.Localize.
/// </summary>
public class StringMapData : SingleKeyData
{
    int _ID;
    string _Data;

    public StringMapData(int ID, string Data)
    {
        _ID = ID;
        _Data = Data;
    }

    public int ID { get { return _ID; } }
    public string Data { get { return Localization.Localize(_ID.ToString()); } }

    public override object GetKey()
    {
        return _ID;
    }
}
