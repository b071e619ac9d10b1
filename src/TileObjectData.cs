/*
 * Holds a tile object's short id, its name and its brush name, with the short id as the key GetKey
 * returns.
 */
using UnityEngine;

public class TileObjectData : SingleKeyData
{
    short _ID;
    string _name;
    string _brushName;

    public TileObjectData(short ID, string name, string brushName)
    {
        _ID = ID;
        _name = name;
        _brushName = brushName;
    }

    public short ID { get { return _ID; } }
    public string Name { get { return _name; } }
    public string BrushName { get { return _brushName; } }

    public override object GetKey()
    {
        return _ID;
    }
}
