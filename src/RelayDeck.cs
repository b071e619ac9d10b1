/*
 * A relay deck is an ordered list of units, each a character type plus a trial flag; it starts
 * empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RelayDeckUnit
{
    public CharacterType _characterType;
    public bool _isTrial;
}

public class RelayDeck
{
    public List<RelayDeckUnit> unit;

    public RelayDeck()
    {
        Debug.Log("indd");
        this.unit = new List<RelayDeckUnit>();
    }
}
