/*
 * Requests the hero list for a wid and decodes each hero into an FHeroInfo. Every stat arrives as
 * one number, with the ones digit as the stat value and the higher digits as a price level. For
 * each of the ten stats in turn, ParseData parses the value, lets SetPriceLevel overwrite the
 * price level, then stores the ones digit through GetIndex. The finished list is passed to the
 * callback and cleared right after, so it is only readable during the callback.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The ten stat properties hold single digits as decoded by Protocol_herolist, and PriceLevel comes
/// from the tens part of those same packed values.
/// </summary>
public class FHeroInfo
{
    private CharacterType m_eHeroID;	// Hero 아이디
    private int m_iPriceLevel;			// 가격 레벨
    private int m_iSAGaugeCharge;		// 스페셜어텍 충전
    private int m_iRunDeath;			// 달리기 사망
    private int m_iKeepMagnetic;		// 자석 유지
    private int m_iKeepInvincible;		// 무적 유지
    private int m_iKeepHero;			// 히어로 유지
    private int m_iMoreCoin;			// 코인 추가
    private int m_iSAGaugeHero;			// 히어로 스페설어텍 충전
    private int m_iObstacleSA;			// 장애물 SA
    private int m_iMostCoin;			// 코인 중복
    private int m_iObstacleCoin;		// 장애물 코인
    private string m_strRegDate;		// 등록 날짜
    
    public FHeroInfo()
    {
    }

    public CharacterType HeroID{ get { return m_eHeroID; } set { m_eHeroID = value; } }
    public int PriceLevel{ get { return m_iPriceLevel; } set { m_iPriceLevel = value; } }
    public int SAGaugeCharge{ get { return m_iSAGaugeCharge; } set { m_iSAGaugeCharge = value; } }
    public int RunDeath{ get { return m_iRunDeath; } set { m_iRunDeath = value; } }
    public int KeepMagnetic{ get { return m_iKeepMagnetic; } set { m_iKeepMagnetic = value; } }
    public int KeepInvincible{ get { return m_iKeepInvincible; } set { m_iKeepInvincible = value; } }
    public int KeepHero{ get { return m_iKeepHero; } set { m_iKeepHero = value; } }
    public int MoreCoin{ get { return m_iMoreCoin; } set { m_iMoreCoin = value; } }
    public int SAGaugeHero{ get { return m_iSAGaugeHero; } set { m_iSAGaugeHero = value; } }
    public int ObstacleSA{ get { return m_iObstacleSA; } set { m_iObstacleSA = value; } }
    public int MostCoin{ get { return m_iMostCoin; } set { m_iMostCoin = value; } }
    public int ObstacleCoin{ get { return m_iObstacleCoin; } set { m_iObstacleCoin = value; } }
    public string RegDate{ get { return m_strRegDate; } set { m_strRegDate = value; } }

    /// <summary>
    /// Returns the ones digit, so 37 gives 7; since the C# remainder keeps the sign, -37 gives -7.
    /// </summary>
    public int GetIndex(int iData)
    {
        return iData % 10;
    }
    
    /// <summary>
    /// Integer division drops the ones digit, so 37 gives 3; this does not use or change instance
    /// state.
    /// </summary>
    public int GetPriceLevel(int iData)
    {
        return iData / 10;
    }

    /// <summary>
    /// Changes PriceLevel only when the value is at least 10, so 0 and 1 to 9 leave it alone and 37
    /// sets 3. Because it runs once for each stat in order, the last stat of 10 or more wins: with
    /// SAGaugeCharge 25 and ObstacleCoin 41, PriceLevel ends at 4.
    /// </summary>
    public void SetPriceLevel(int iData)
    {
        if(0 == iData) return;
        if (0 < (iData / 10))
        {
            m_iPriceLevel = (iData / 10);
        }
    }
}

public class Protocol_herolist : AProtocol
{
    private int _wid;
    /// <summary>
    /// Filled by ParseData and emptied again after the callback.
    /// </summary>
    private List<FHeroInfo> m_ListHeroInfoData = new List<FHeroInfo>();
    public Protocol_herolist(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.herolist, _networkManager.GetProtocolURL(ProtocolType.herolist), onReceiveDelegate)
    {
        _wid = iWid;
    }
    
    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", _wid);
    }
    
    protected override void ParseData(Dictionary<string, object> data)
    {
        m_ListHeroInfoData.Clear();
        List<object> jsonData = new List<object>();
        // The reply key is "Heroes" with a capital H; a missing key throws KeyNotFoundException.
        jsonData = (List<object>)data["Heroes"];
        for ( int i = 0; i < jsonData.Count; ++i )
        {
            Dictionary<string, object> tempData = new Dictionary<string, object>();
            tempData = (Dictionary<string, object>)jsonData[i];
            FHeroInfo heroInfo = new FHeroInfo();
            heroInfo.HeroID = (CharacterType)Convert.ToInt32(tempData["Hid"]);
            // 가격레벨과 값을 구해낸다.
            int iData = 0;
            // Each stat repeats the same three steps; for example, "25" sets PriceLevel to 2 and
            // stores 5 as SAGaugeCharge.
            iData = GetDataParse(tempData["SAGaugeCharge"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.SAGaugeCharge = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["RunDeath"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.RunDeath = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["KeepMagnetic"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.KeepMagnetic = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["KeepInvincible"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.KeepInvincible = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["KeepHero"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.KeepHero = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["MoreCoin"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.MoreCoin = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["SAGaugeHero"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.SAGaugeHero = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["ObstacleSA"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.ObstacleSA = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["MostCoin"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.MostCoin = heroInfo.GetIndex(iData);
            iData = 0;
            iData = GetDataParse(tempData["ObstacleCoin"].ToString());
            heroInfo.SetPriceLevel(iData);
            heroInfo.ObstacleCoin = heroInfo.GetIndex(iData);
            // Stored as the reply's text without date parsing.
            heroInfo.RegDate = tempData["RegDate"].ToString();
            m_ListHeroInfoData.Add(heroInfo);
            tempData.Clear();
        }
        jsonData.Clear();
            
        // During the callback, GetHeroInfoDataLength equals the number of entries in "Heroes".
        _onReceiveDelegate(this);

        // After this, the length is 0 and GetHeroInfoData returns null for every index.
        m_ListHeroInfoData.Clear();
    }
    
    private int GetDataParse(string strData)
    {
        // An empty string returns 0, which SetPriceLevel ignores and GetIndex maps to 0; any other
        // text must be an integer, or Convert.ToInt32 throws FormatException.
        if(string.Empty == strData || null == strData) return 0;
        int iData = Convert.ToInt32(strData);
        return iData;
    }

    public int GetHeroInfoDataLength()
    {
        return m_ListHeroInfoData.Count;
    }

    public FHeroInfo GetHeroInfoData(int iIndex)
    {
        // An out-of-range index returns null rather than throwing.
        if (iIndex < 0 || iIndex >= m_ListHeroInfoData.Count) return null;
        return m_ListHeroInfoData[iIndex];
    }

}
