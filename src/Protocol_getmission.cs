/*
 * Fetches mission progress counters for a wid and exposes them as read-only integers, plus the
 * daily mission date as a string. ParseData reads every field from the reply, whatever the error
 * code is, and then invokes the constructor's callback with this object. Nothing is reset
 * afterwards, so the values stay readable.
 */
using System;
using System.Collections.Generic;

public class Protocol_getmission : AProtocol
{
    private int m_iWid_In;

    /// <summary>
    /// Holds the constructor's wid, which BuildData sends; ParseData then overwrites it with the
    /// reply's Wid, so the Wid property shows the server value once a reply is parsed.
    /// </summary>
    private int m_iWid;
    private int m_iDistance;
    private int m_iDistanceJumpHero;
    private int m_iDistanceSmashHero;
    private int m_iDistanceFlyHero;
    private int m_iGetCoin;
    private int m_iGetSARecharger;
    private int m_iGetCoinBonus;
    private int m_iGetHeroToken;
    private int m_iUseSpecialAttack;
    private int m_iUseItem;
    private int m_iHuntMinion;
    private int m_iPlayCount;
    private int m_iInviteFriends;


    private int m_iTopScore;
    private int m_iDailyMissionCount;
    private int m_iDailyMissionCode;
    private string m_strDailyMissionDate;

    /// <summary>
    /// Stays -1 until a reply is parsed.
    /// </summary>
    private int m_iErrorCode = -1;

    public Protocol_getmission(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.getmission, _networkManager.GetProtocolURL(ProtocolType.getmission), onReceiveDelegate)
    {
        m_iWid = iWid;
    }

    public int ErrorCode
    {
        get { return m_iErrorCode; }
    }

    public int Wid
    {
        get { return m_iWid; }
    }

    public int Distance
    {
        get { return m_iDistance; }
    }

    public int DistanceJumpHero
    {
        get { return m_iDistanceJumpHero; }
    }

    public int DistanceSmashHero
    {
        get { return m_iDistanceSmashHero; }
    }

    public int DistanceFlyHero
    {
        get { return m_iDistanceFlyHero; }
    }

    public int GetCoin
    {
        get { return m_iGetCoin; }
    }

    public int GetSARecharger
    {
        get { return m_iGetSARecharger; }
    }

    public int GetCoinBonus
    {
        get { return m_iGetCoinBonus; }
    }

    public int GetHeroToken
    {
        get { return m_iGetHeroToken; }
    }

    public int UseSpecialAttack
    {
        get { return m_iUseSpecialAttack; }
    }

    public int UseItem
    {
        get { return m_iUseItem; }
    }

    public int HuntMinion
    {
        get { return m_iHuntMinion; }
    }

    public int PlayCount
    {
        get { return m_iPlayCount; }
    }

    public int InviteFriends
    {
        get { return m_iInviteFriends; }
    }

    public int TopScore
    {
        get { return m_iTopScore; }
    }


    public int DailyMissionCount
    {
        get { return m_iDailyMissionCount; }
    }

    public int DailyMissionCode
    {
        get { return m_iDailyMissionCode; }
    }

    public string DailyMissionDate
    {
        get { return m_strDailyMissionDate; }
    }

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // Every key is read before the callback with no error check, so a failure reply missing
        // any counter throws KeyNotFoundException and the callback never fires.
        m_iErrorCode = Convert.ToInt32(data["ErrorCode"]);
        m_iWid = Convert.ToInt32(data["Wid"]);
        // Distance alone is converted through its string form, so a value like 12.5 throws
        // FormatException, while the direct conversion used for the other fields would round a
        // 12.5 number to 12.
        m_iDistance = Convert.ToInt32(data["Distance"].ToString());
        m_iDistanceJumpHero = Convert.ToInt32(data["DistanceJumpHero"]);
        m_iDistanceSmashHero = Convert.ToInt32(data["DistanceSmashHero"]);
        m_iDistanceFlyHero = Convert.ToInt32(data["DistanceFlyHero"]);
        m_iGetCoin = Convert.ToInt32(data["GetCoin"]);
        m_iGetSARecharger = Convert.ToInt32(data["GetSARecharger"]);
        m_iGetCoinBonus = Convert.ToInt32(data["GetCoinBonus"]);
        m_iGetHeroToken = Convert.ToInt32(data["GetHeroToken"]);
        m_iUseSpecialAttack = Convert.ToInt32(data["UseSpecialAttack"]);
        m_iUseItem = Convert.ToInt32(data["UseItem"]);
        m_iHuntMinion = Convert.ToInt32(data["HuntMinion"]);
        m_iPlayCount = Convert.ToInt32(data["PlayCount"]);
        m_iInviteFriends = Convert.ToInt32(data["InviteFriends"]);

        m_iTopScore = Convert.ToInt32(data["TopScore"]);


        m_iDailyMissionCount = Convert.ToInt32(data["DailyMissionCount"]);
        m_iDailyMissionCode = Convert.ToInt32(data["DailyMissionCode"]);

        // Logs the raw date value before it is stored.
        Debug.Log("Date Time !! : " + data["DailyMissionDate"]);
        // Kept as the reply's text; it is not parsed into a date here.
        m_strDailyMissionDate = data["DailyMissionDate"].ToString();

        // The fields are not cleared afterwards, unlike the list-based protocols.
        _onReceiveDelegate(this);
    }
}
