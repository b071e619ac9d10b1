/*
 * Requests the hero deck for a wid and splits the reply into jump, smash and fly lists of
 * CharacterType values. On success ParseData fills four slots per list from keys such as "jump1"
 * through "jump4". It then invokes the callback and empties all three lists, so GetHeroDeckLength
 * and GetCharacterTypeFromDeck only return deck data while the callback runs.
 */
using System;
using System.Collections.Generic;

// 적용된 덱 정보 취득
public class Protocol_getherodeck : AProtocol
{
    /// <summary>
    /// Sent as "wid"; not updated from the reply.
    /// </summary>
    private int m_iWid;

    /// <summary>
    /// Stays -1 until a reply is parsed; the lists are filled only when it becomes 0.
    /// </summary>
    private int m_iErrorCode = -1;
    /// <summary>
    /// Each list holds four entries on success and none otherwise.
    /// </summary>
    private List<CharacterType> m_ListJumpType = new List<CharacterType>();
    private List<CharacterType> m_ListSmashType = new List<CharacterType>();
    private List<CharacterType> m_ListFlyType = new List<CharacterType>();

    public Protocol_getherodeck(int wid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.getherodeck, _networkManager.GetProtocolURL(ProtocolType.getherodeck), onReceiveDelegate)
    {
        m_iWid = wid;
    }

    public int ErrorCode
    {
        get { return m_iErrorCode; }
    }

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
    }
    
    protected override void ParseData(Dictionary<string, object> data)
    {
        // Cleared first so a failed reply leaves the lists empty instead of holding an earlier
        // deck.
        m_ListJumpType.Clear();
        m_ListSmashType.Clear();
        m_ListFlyType.Clear();
        
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);

        if (m_iErrorCode == 0)
        {
            // Each value is cast to CharacterType without a range check, so an integer with no
            // matching enum member is kept as that raw value.
            m_ListJumpType.Add((CharacterType)Convert.ToInt32(data["jump1"]));
            m_ListJumpType.Add((CharacterType)Convert.ToInt32(data["jump2"]));
            m_ListJumpType.Add((CharacterType)Convert.ToInt32(data["jump3"]));
            m_ListJumpType.Add((CharacterType)Convert.ToInt32(data["jump4"]));
            
            m_ListSmashType.Add((CharacterType)Convert.ToInt32(data["smash1"]));
            m_ListSmashType.Add((CharacterType)Convert.ToInt32(data["smash2"]));
            m_ListSmashType.Add((CharacterType)Convert.ToInt32(data["smash3"]));
            m_ListSmashType.Add((CharacterType)Convert.ToInt32(data["smash4"]));
            
            m_ListFlyType.Add((CharacterType)Convert.ToInt32(data["fly1"]));
            m_ListFlyType.Add((CharacterType)Convert.ToInt32(data["fly2"]));
            m_ListFlyType.Add((CharacterType)Convert.ToInt32(data["fly3"]));
            m_ListFlyType.Add((CharacterType)Convert.ToInt32(data["fly4"]));
        }

        // During the callback, a successful reply gives each list a length of 4.
        _onReceiveDelegate(this);

        // After this point, the getters report length 0 and return CharacterType.none.
        m_ListJumpType.Clear();
        m_ListSmashType.Clear();
        m_ListFlyType.Clear();
    }

    /// <summary>
    /// Returns 4 during a successful callback, 0 after a failure or once the callback returns; a
    /// HeroType not listed also returns 0.
    /// </summary>
    public int GetHeroDeckLength(HeroType type)
    {
        switch(type)
        {
            case HeroType.jump:
                return m_ListJumpType.Count;

            case HeroType.smash:
                return m_ListSmashType.Count;

            case HeroType.fly:
                return m_ListFlyType.Count;
        }

        return 0;
    }

    /// <summary>
    /// An out-of-range index or unlisted type returns CharacterType.none; for example, index 4 with
    /// four entries, or any index after the lists are cleared.
    /// </summary>
    public CharacterType GetCharacterTypeFromDeck(HeroType type, int iIndex)
    {
        switch (type)
        {
            case HeroType.jump:
                if(0 <= iIndex && iIndex < m_ListJumpType.Count) return m_ListJumpType[iIndex];
                break;
                
            case HeroType.smash:
                if(0 <= iIndex && iIndex < m_ListSmashType.Count) return m_ListSmashType[iIndex];
                break;

            case HeroType.fly:
                if(0 <= iIndex && iIndex < m_ListFlyType.Count) return m_ListFlyType[iIndex];
                break;
        }

        return CharacterType.none;
    }
}
