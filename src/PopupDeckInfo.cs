/*
 * Holds the deck state and hero character info for a deck popup; the deck state can be replaced
 * later through its setter, but the hero info cannot.
 */
using UnityEngine;

public class PopupDeckInfo : AInfo
{
    private MyDeckState m_MyDeckStat;
    private HeroCharacterInfo characterInfo;
    public PopupDeckInfo(MyDeckState _MyDeckStat, HeroCharacterInfo info)
    {
        m_MyDeckStat = _MyDeckStat;
        characterInfo = info;
    }

    public MyDeckState MyDeckState
    {
        get { return m_MyDeckStat; }
        set { m_MyDeckStat = value; }
    }
    public HeroCharacterInfo HeroCharacterInfo
    {
        get { return characterInfo; }
    }
}
