/*
 * Fetches a game user's profile for a wid and login state, and exposes the reply through read-only
 * properties. BuildData sends the wid and the state. ParseData always reads the version strings,
 * ErrorCode and Wid, fills the profile fields only when ErrorCode is 0, then invokes the
 * constructor's callback with this object. It carries the same profile fields as the login
 * protocol but no free-coin message, and nothing is cleared after the callback.
 */
using System;
using System.Collections.Generic;

public class Protocol_getgameuser : AProtocol
{
    /// <summary>
    /// The wid as passed in, sent unchanged; the Wid property returns the reply's value from
    /// m_iWid_Out.
    /// </summary>
    private string m_iWid_In;
    /// <summary>
    /// Sent as "l" with each request; it is not read back from the reply.
    /// </summary>
    private int m_iLoginState;
    private int m_iWid_Out;
    private string m_strProviderUid;
    private int m_iGameMoney;
    private int m_iCash;
    private int m_iCurrentAgent;
    private int m_iPlayTimeLevel;
    private int m_iItemTimeLevel;
    private int m_iOreRateLevel;
    private int m_iHasEnergy;
    private int m_iMaxEnergy;
    private int m_iNextEnergySec;
    private string m_strRegDate;    
    private int m_iGiftCount;
    
    private int m_iDailyCrystal;

    private string m_strTrialCount;
    private int m_iWeeklyRankCheck;
    
    private int m_iDailyLoginCount;

    /// <summary>
    /// Read from each reply but not exposed by any member.
    /// </summary>
    private string _RecommendVer;
    private string _CorecionVer;  
    
    /// <summary>
    /// Stays -1 until a reply is parsed; only 0 is treated as success.
    /// </summary>
    private int _ErrorCode = -1;
    public Protocol_getgameuser(string wid, int iLoginState, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
    : base(ProtocolType.getgameuser, _networkManager.GetProtocolURL(ProtocolType.getgameuser), onReceiveDelegate)
    {
        m_iWid_In = wid;       
        m_iLoginState = iLoginState;
    }
    
    public int Wid
    {
        get { return m_iWid_Out; }
    }
    
    public string ProviderUid
    {
        get { return m_strProviderUid; }
    }
    
    public int GameMoney
    {
        get { return m_iGameMoney; }
    }

    public int Cash
    {
        get { return m_iCash; }
    }

    public int CurrentAgent
    {
        get { return m_iCurrentAgent; }
    }

    public int PlayTimeLevel
    {
        get { return m_iPlayTimeLevel; }
    }
    
    public int ItemTimeLevel
    {
        get { return m_iItemTimeLevel; }
    }

    public int OreRateLevel
    {
        get { return m_iOreRateLevel; }
    }
    
    public int HasEnergy
    {
        get { return m_iHasEnergy; }
    }
    
    public int MaxEnergy
    {
        get { return m_iMaxEnergy; }
    }
    
    public int NextEnergySec
    {
        get { return m_iNextEnergySec; }
    }

    public string RegDate
    {
        get { return m_strRegDate; }
    }

    public int GiftCount
    {
        get { return m_iGiftCount; }
    }

    public int DailyCrystal
    {
        get { return m_iDailyCrystal; }
    }

    public string TrialCount
    {
        get { return m_strTrialCount; }
    }

    public int WeeklyRankCheck
    {
        get { return m_iWeeklyRankCheck; }
    }

    public int DailyLoginCount
    {
        get { return m_iDailyLoginCount; }
    }

    public int ErrorCode
    {
        get { return _ErrorCode; }
    }

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        // Logs the raw wid string before the request is built.
        Debug.Log(m_iWid_In);
        
        data.Add("wid", m_iWid_In);
        // Unlike gameuserlogin, no "pf" value is added here.
        data.Add("l", m_iLoginState);
        
    }
    
    protected override void ParseData(Dictionary<string, object> data)
    {
        // These four keys are read before the error check, so they must be present even in a
        // failure reply, or a KeyNotFoundException stops parsing before the callback.
        _RecommendVer = data["RecommendVer"].ToString();
        _CorecionVer = data["CorecionVer"].ToString();
        
        _ErrorCode = Convert.ToInt32(data["ErrorCode"]);

        m_iWid_Out = Convert.ToInt32(data["Wid"]);
        
        // On failure the profile fields keep their earlier values and the callback still fires, so
        // callers must check ErrorCode first.
        if (_ErrorCode == 0)
        {
            m_strProviderUid = data["ProviderUid"].ToString();
            
            m_iGameMoney = Convert.ToInt32(data["GameMoney"]);
            m_iCash = Convert.ToInt32(data["Cash"]);
            m_iCurrentAgent = Convert.ToInt32(data["CurrentAgent"]);
            m_iPlayTimeLevel = Convert.ToInt32(data["PlayTimeLevel"]);
            m_iItemTimeLevel = Convert.ToInt32(data["ItemTimeLevel"]);
            m_iOreRateLevel = Convert.ToInt32(data["OreRateLevel"]);
            
            m_iHasEnergy = Convert.ToInt32(data["HasEnergy"]);
            m_iMaxEnergy = Convert.ToInt32(data["MaxEnergy"]);
            m_iNextEnergySec = Convert.ToInt32(data["NextEnergySec"]);

            m_strRegDate = data["RegDate"].ToString();
            m_iGiftCount = Convert.ToInt32(data["GiftCount"]);

            m_iDailyCrystal = Convert.ToInt32(data["DailyCrystal"]);

            m_strTrialCount = data["TrialCount"].ToString();

            m_iWeeklyRankCheck = Convert.ToInt32(data["WeeklyRankCheck"]);

            m_iDailyLoginCount = Convert.ToInt32(data["DailyLoginCount"]);
        }

        // The profile fields remain readable after the callback because nothing is reset.
        _onReceiveDelegate(this);
    }
}
