/*
 * Reports a finished run to the server and reads back the resulting values. The constructor copies
 * each game-end value from a NetGameEndInfo into its own instance, then builds a key string with
 * GetCreateEncryptStringKey from the copied Wid and Score. BuildData sends these values under
 * short keys together with OTP and PlayTime. ParseData reads DailyMissionCount, ItemNumber, Amount
 * and the balance values only when ErrorCode is 0, then calls the receive delegate. On any other
 * code these properties keep their previous values, which are 0 for a new instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Protocol_gameend : AProtocol
 {
	private int m_iDailyMissionCount = 0;
	private int m_iItemNumber = 0;
	private int m_iAmount = 0;
	private int m_iGoldBalance = 0;

	/// <summary>
	/// Holds the request's own set of game-end values, filled field by field in the constructor, so
	/// BuildData reads from this object rather than from the caller's.
	/// </summary>
	private NetGameEndInfo m_GameInfo = new NetGameEndInfo();

    private int m_iErrorCode = -1;

    public Protocol_gameend( NetGameEndInfo GameEndInfo, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.gameend, _networkManager.GetProtocolURL( ProtocolType.gameend ), onReceiveDelegate )
    {
        m_GameInfo.Wid = GameEndInfo.Wid;
        m_GameInfo.Distance = GameEndInfo.Distance;
        m_GameInfo.GetCoinCount = GameEndInfo.GetCoinCount;
        m_GameInfo.GetGoldCount = GameEndInfo.GetGoldCount;
        m_GameInfo.GetHeroCoinCount = GameEndInfo.GetHeroCoinCount;
        m_GameInfo.GetUniqueHeroCoinCount = GameEndInfo.GetUniqueHeroCoinCount;
        m_GameInfo.UseSpecialAttackCount = GameEndInfo.UseSpecialAttackCount;
        m_GameInfo.DistanceJump = GameEndInfo.DistanceJump;
        m_GameInfo.UseItem = GameEndInfo.UseItem;
        m_GameInfo.HuntMinion = GameEndInfo.HuntMinion;
        m_GameInfo.JumpMinion = GameEndInfo.JumpMinion;
        m_GameInfo.DistanceSmash = GameEndInfo.DistanceSmash;
        m_GameInfo.DistanceFly = GameEndInfo.DistanceFly;
        m_GameInfo.GetSpecialAttackRechargeCount = GameEndInfo.GetSpecialAttackRechargeCount;
        m_GameInfo.GetCoinBonus = GameEndInfo.GetCoinBonus;
        m_GameInfo.DailyMissionClear = GameEndInfo.DailyMissionClear;
        m_GameInfo.Score = GameEndInfo.Score;
		m_GameInfo.TrialCount = GameEndInfo.TrialCount;

        m_GameInfo.OTP = GameEndInfo.OTP;
        m_GameInfo.PlayTime = GameEndInfo.PlayTime;

        // Must run after Wid and Score have been copied, because it reads them from m_GameInfo;
        // the key is built from exactly those two values, in that order.
        m_GameInfo.EncryptKey = MyApplication.Instance.NetworkManager.GetCreateEncryptStringKey( new object[] { m_GameInfo.Wid, m_GameInfo.Score } );
    }

    public int ErrorCode
    {
        get
        {
            return m_iErrorCode;
        }
    }

    /// <summary>
    /// Public setters let callers overwrite these values, but ParseData replaces them again on a
    /// successful reply.
    /// </summary>
    public int DailyMissionCount
    {
        set
        {
            m_iDailyMissionCount = value;
        }
        get
        {
            return m_iDailyMissionCount;
        }
    }
    public int ItemNumber
    {
        set
        {
            m_iItemNumber = value;
        }
        get
        {
            return m_iItemNumber;
        }
    }
    public int Amount
    {
        set
        {
            m_iAmount = value;
        }
        get
        {
            return m_iAmount;
        }
    }
    public int GoldBalance
    {
        set
        {
            m_iGoldBalance = value;
        }
        get
        {
            return m_iGoldBalance;
        }
    }

    /// <summary>
    /// Set only by ParseData; they stay 0 when the reply's ErrorCode is not 0.
    /// </summary>
    public int BonusCash { get; private set; }
    public int CashBalance { get; private set; }
    public int RewardItem { get; private set; }

    protected override void BuildData( Dictionary<string, object> data, ref string addParam )
    {
        data.Add( "wid", m_GameInfo.Wid );
        data.Add( "d", m_GameInfo.Distance );
        data.Add( "gc", m_GameInfo.GetCoinCount );
        data.Add( "gg", m_GameInfo.GetGoldCount );
        data.Add( "ght", m_GameInfo.GetHeroCoinCount );
        data.Add( "usa", m_GameInfo.UseSpecialAttackCount );
        data.Add( "dj", m_GameInfo.DistanceJump );
        data.Add( "ui", m_GameInfo.UseItem );
        data.Add( "hm", m_GameInfo.HuntMinion );
        data.Add( "ds", m_GameInfo.DistanceSmash );
        data.Add( "df", m_GameInfo.DistanceFly );
        data.Add( "gsa", m_GameInfo.GetSpecialAttackRechargeCount );
        data.Add( "gcb", m_GameInfo.GetCoinBonus );
        data.Add( "dmc", m_GameInfo.DailyMissionClear );
        data.Add( "s", m_GameInfo.Score );
        data.Add( "tc", m_GameInfo.TrialCount );
        data.Add( "k", m_GameInfo.EncryptKey );
        data.Add( "o", m_GameInfo.OTP );
        data.Add( "p", m_GameInfo.PlayTime );
    }

    protected override void ParseData( Dictionary<string, object> data )
    {
        m_iErrorCode = System.Convert.ToInt32( data[ "ErrorCode" ] );
        // All seven result keys are required only on success; a failed reply needs just ErrorCode.
        if ( m_iErrorCode == 0 )
        {
            m_iDailyMissionCount = System.Convert.ToInt32( data[ "DailyMissionCount" ] );
            m_iItemNumber = System.Convert.ToInt32( data[ "ItemNumber" ] );
            m_iAmount = System.Convert.ToInt32( data[ "Amount" ] );
            m_iGoldBalance = System.Convert.ToInt32( data[ "GoldBalance" ] );
            CashBalance = System.Convert.ToInt32( data[ "CashBalance" ] );
            RewardItem = System.Convert.ToInt32( data[ "RewardItem" ] );
            BonusCash = System.Convert.ToInt32( data[ "BonusCash" ] );
        }

        // The delegate fires on both success and failure, so it must check ErrorCode before
        // reading the result properties.
        _onReceiveDelegate( this );
    }
}
