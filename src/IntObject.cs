/*
 * Mutable int inside a reference type, so every holder of the same IntObject sees changes made
 * through Value.
 */
using UnityEngine;

public class IntObject
{
    int _value;

    public int Value { get { return _value; } set { _value = value; } }

}
