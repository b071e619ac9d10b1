/*
 * Requests the weekly reward for a wid. It copies last week's rank, reward money, game-money
 * balance and two item balances from the reply into fields exposed as properties. Those properties
 * have public setters, so callers can overwrite the parsed values after the callback; only
 * ErrorCode is read-only. All six reply keys are read without checks, so every reply, even one
 * with a non-zero ErrorCode, must carry each of them or ParseData throws before the delegate is
 * called.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Protocol_rewardweekly : AProtocol
{
    private int m_iWid;
    private int m_iLastWeekRank;
    private int m_iRewardMoney;
    private int m_iGameMoneyBalance;
    private int m_iItem1Balance;
    private int m_iItem2Balance;

    /// <summary>
    /// Reads -1 until ParseData runs; the other values default to 0.
    /// </summary>
    private int m_iErrorCode = -1;

    //[요청]
    //. 요청자 WID

    public Protocol_rewardweekly(int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager)
        : base(ProtocolType.rewardweekly, _networkManager.GetProtocolURL(ProtocolType.rewardweekly ), onReceiveDelegate)
    {
        m_iWid = iWid;
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    public int LastWeekRank
    {
        get
        {
            return m_iLastWeekRank;
        }
        set
        {
            m_iLastWeekRank = value;
        }
    }

    public int RewardMoney
    {
        get
        {
            return m_iRewardMoney;
        }
        set
        {
            m_iRewardMoney = value;
        }
    }

    public int GameMoneyBalance
    {
        get
        {
            return m_iGameMoneyBalance;
        }
        set
        {
            m_iGameMoneyBalance = value;
        }
    }

    public int Item1Balance
    {
        get
        {
            return m_iItem1Balance;
        }
        set
        {
            m_iItem1Balance = value;
        }
    }

    public int Item2Balance
    {
        get
        {
            return m_iItem2Balance;
        }
        set
        {
            m_iItem2Balance = value;
        }
    }

    #region Override function

    protected override void BuildData(Dictionary<string, object> data, ref string addParam)
    {
        data.Add("wid", m_iWid);
    }

    protected override void ParseData(Dictionary<string, object> data)
    {
        // ErrorCode
        var pvErrorCode = data["ErrorCode"];
        m_iErrorCode = Convert.ToInt32(pvErrorCode);

        // LastWeekRank
        pvErrorCode = data["LastWeekRank"];
        m_iLastWeekRank = Convert.ToInt32(pvErrorCode);

        // RewardMoney
        pvErrorCode = data["RewardMoney"];
        m_iRewardMoney = Convert.ToInt32(pvErrorCode);

        // GameMoneyBalance
        pvErrorCode = data["GameMoneyBalance"];
        m_iGameMoneyBalance = Convert.ToInt32(pvErrorCode);
        
        // Item1Balance
        pvErrorCode = data["Item1Balance"];
        m_iItem1Balance = Convert.ToInt32(pvErrorCode);
        
        // Item2Balance
        pvErrorCode = data["Item2Balance"];
        m_iItem2Balance = Convert.ToInt32(pvErrorCode);

        // The object stays populated after the delegate returns, unlike the list-based requests
        // that clear their data.
        _onReceiveDelegate(this);
    }

    #endregion
}
