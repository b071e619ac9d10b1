/*
 * Keeps the client-side state for timed events: server-supplied date ranges, result dates and a
 * review popup type, plus per-session flags that stop the same popup from being queued twice. The
 * Set_ methods parse 'from/to' strings into paired DateTime fields, and the CheckDate_ methods
 * compare those pairs with the current time, so a setter must run before its check can return
 * true. Popup methods read the user info and queue PopupInfo entries on PopupManager. Per-account
 * progress for the recharge and play-distance events is stored as one JSON string in SaveManager,
 * read by GetLocalEventData and written by SaveLocalEventData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class GameEventInfo
{
	/// <summary>
	/// Persisted container in which dataList maps a ProviderUid to that account's record, so
	/// several accounts on one device keep separate flags. The string constructor seeds one empty
	/// record for the given id.
	/// </summary>
	public class LocalData_Event
	{
		public class localData
		{
			public string kakaoID = string.Empty;
			/// <summary>
			/// Save_PlayEvent sets this once a saved distance reaches PlayEventDistance[0], and _2
			/// and _3 follow the next two entries. Check_PlayEvent_LocalData skips any milestone
			/// whose flag is already set.
			/// </summary>
			public bool event_showDistance_1 = false;
			public bool event_showDistance_2 = false;
			public bool event_showDistance_3 = false;
			/// <summary>
			/// Holds eventrechargeterm_to.ToString() for each recharge term already marked by
			/// Save_EventRechargeShow. As a HashSet it stores each term once.
			/// </summary>
			public HashSet<string> event_eventRechargeList = new HashSet<string>();

			public localData()
			{

			}

			public localData( string kakao )
			{
				kakaoID = kakao;
			}
		}

		public Dictionary<string, localData> dataList = new Dictionary<string, localData>();

		public LocalData_Event()
		{
		}

		public LocalData_Event( string kakao )
		{
			dataList.Add( kakao, new localData( kakao ) );
		}
	}

#region Event Variable
	/// <summary>
	/// Each event has a from/to pair. DateTime.MinValue in the from field means the term was never
	/// set, and the matching CheckDate_ method then returns false.
	/// </summary>
	public DateTime namingeventterm_from = DateTime.MinValue;
	public DateTime namingeventterm_to = DateTime.MinValue;

	public DateTime revieweventterm_from = DateTime.MinValue;
	public DateTime revieweventterm_to = DateTime.MinValue;

	public DateTime checkineventterm_from = DateTime.MinValue;
	public DateTime checkineventterm_to = DateTime.MinValue;

	public DateTime playeventterm_from = DateTime.MinValue;
	public DateTime playeventterm_to = DateTime.MinValue;

	public DateTime eventrechargeterm_from = DateTime.MinValue;
	public DateTime eventrechargeterm_to = DateTime.MinValue;
	
	/// <summary>
	/// Defaults to 1 until Set_revieweventtype stores another value, and no range check is made on
	/// it.
	/// </summary>
	private int reviewEventShowType	= 1;
	public int ReviewEventShowType{
		get{ return reviewEventShowType; }
	}
	public DateTime revieweventresultdate = DateTime.MinValue;
	public DateTime checkineventresultdate = DateTime.MinValue;
	public DateTime playeventresultdate = DateTime.MinValue;

	/// <summary>
	/// Time of the last check-in pass in this session. ShowPopup_CheckInEvent compares its day of
	/// year with today's to reset checkInEvent_firstCheck.
	/// </summary>
	private DateTime checkInEvent_sendDate = DateTime.Now;
	public int checkInEvent_GoodsPackageID = 0;
	public bool tgEventShowPopup = false;
	public bool popupVisible_namingEvent = false;
	/// <summary>
	/// checkInEvent_firstCheck, bShowLaskWeekRank and bShowDailyEvent are session guards that each
	/// let their popup queue once until Clear_LocalData resets them.
	/// </summary>
	private bool checkInEvent_firstCheck = false;
	private bool bShowLaskWeekRank = false;
	private bool bShowDailyEvent = false;
	/// <summary>
	/// Clear_LocalData does not reset this flag, and only Set_CanShowEventRechargeShow changes it.
	/// </summary>
	private bool canShowRechargeDlg = true;

	/// <summary>
	/// Distance thresholds for the three play-event milestones, in ascending order. Index 0 to 2
	/// lines up with event_showDistance_1 to _3 in both Check_PlayEvent_LocalData and
	/// Save_PlayEvent.
	/// </summary>
	public static int[] PlayEventDistance = new int[ 3 ] { 10000, 40000, 100000 };
#endregion

	public GameEventInfo()
	{
	}

	/// <summary>
	/// Resets the session popup guards and the check-in date so each popup may queue again. Term
	/// dates, the review type and canShowRechargeDlg keep their values.
	/// </summary>
	public void Clear_LocalData()
	{
		checkInEvent_sendDate = DateTime.Now;
		checkInEvent_firstCheck = false;
		tgEventShowPopup = false;
		bShowLaskWeekRank = false;
		bShowDailyEvent = false;
	}

	/// <summary>
	/// Accepts a string that splits on '/' into exactly two parts and writes them to _term, so
	/// "A/B" gives {A, B}. "A/B/C" or a string without '/' is logged and returns false, leaving
	/// _term as it was.
	/// </summary>
	private bool isValidData_Duration( string strDateTime, ref string[] _term )
	{
		if ( false == string.IsNullOrEmpty( strDateTime )
			 && strDateTime.Contains( "/" ) )
		{
			string[] data = strDateTime.Split( '/' );
			if ( 2 == data.Length )
			{
				_term = data;
				return true;
			}
		}

		LogManager.Log( LogLevel.essential, "DateTime Data Error : " + strDateTime.ToString() );
		return false;
	}

#region NameEvent

	public void Set_namingeventterm( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_namingeventterm : " + strDateTime.ToString() );

		string[] strTemp = null;
		if ( true == isValidData_Duration( strDateTime, ref strTemp ) )
		{
			// From and to are parsed in order, so when only the second part fails,
			// namingeventterm_from keeps its new value while _to keeps the old one. The other term
			// setters behave the same way.
			try
			{
				namingeventterm_from = DateTime.Parse( strTemp[ 0 ] );
				namingeventterm_to = DateTime.Parse( strTemp[ 1 ] );
			}
			catch ( Exception e )
			{
				LogManager.Log( LogLevel.essential, e.Message );
			}
		}
	}
#endregion

#region ReviewEvent

	/// <summary>
	/// Sets the revieweventtype.
	/// 0:없음, 1:3일(진입시), 2:5일, 3:7일 (진입시), 4:10일(진입시)
	///5: 3일 이상 (진입시), 6: 5일 이상 (진입시), 7: 7일 이상 (진입시), 8: 10일 이상 (진입시)
	/// </summary>
	/// <param name="popupType">Popup type.</param>
	public void Set_revieweventtype( int popupType  )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_revieweventtype : " + popupType.ToString() );

		reviewEventShowType = popupType;
	}

	/// <summary>
	/// A string that DateTime.Parse cannot read is logged and leaves revieweventresultdate at its
	/// previous value. The other result-date setters behave the same way.
	/// </summary>
	public void Set_revieweventresultdate( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_revieweventresultdate : " + strDateTime.ToString() );

		try
		{
			revieweventresultdate = DateTime.Parse( strDateTime );
		}
		catch ( Exception e )
		{
			LogManager.Log( LogLevel.essential, e.Message );
		}
	}
#endregion

#region CheckInEvent

	public void Set_checkineventterm( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_checkineventterm : " + strDateTime.ToString() );

		string[] strTemp = null;
		if ( true == isValidData_Duration( strDateTime, ref strTemp ) )
		{
			try
			{
				checkineventterm_from = DateTime.Parse( strTemp[ 0 ] );
				checkineventterm_to = DateTime.Parse( strTemp[ 1 ] );
			}
			catch ( Exception e )
			{
				LogManager.Log( LogLevel.essential, e.Message );
			}
		}
	}

	public void Set_checkineventresultdate( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_checkineventresultdate : " + strDateTime.ToString() );

		try
		{
			checkineventresultdate = DateTime.Parse( strDateTime );
		}
		catch ( Exception e )
		{
			LogManager.Log( LogLevel.essential, e.Message );
		}
	}

#endregion

#region PlayEvent

	public void Set_playeventterm( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_playeventterm : " + strDateTime.ToString() );

		string[] strTemp = null;
		if ( true == isValidData_Duration( strDateTime, ref strTemp ) )
		{
			try
			{
				playeventterm_from = DateTime.Parse( strTemp[ 0 ] );
				playeventterm_to = DateTime.Parse( strTemp[ 1 ] );
			}
			catch ( Exception e )
			{
				LogManager.Log( LogLevel.essential, e.Message );
			}
		}
	}

	public void Set_eventrechargeterm( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_eventrechargeterm : " + strDateTime.ToString() );

		string[] strTemp = null;
		if ( true == isValidData_Duration( strDateTime, ref strTemp ) )
		{
			try
			{
				eventrechargeterm_from = DateTime.Parse( strTemp[ 0 ] );
				eventrechargeterm_to = DateTime.Parse( strTemp[ 1 ] );
			}
			catch ( Exception e )
			{
				LogManager.Log( LogLevel.essential, e.Message );
			}
		}
	}

	

	public void Set_playeventresultdate( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_playeventresultdate : " + strDateTime.ToString() );

		try
		{
			playeventresultdate = DateTime.Parse( strDateTime );
		}
		catch ( Exception e )
		{
			LogManager.Log( LogLevel.essential, e.Message );
		}
	}
#endregion

#region Common

	public void Set_revieweventterm( string strDateTime )
	{
		LogManager.Log( LogLevel.normal, "GameEventInfo_Set_revieweventterm : " + strDateTime.ToString() );

		string[] strTemp = null;
		if ( true == isValidData_Duration( strDateTime, ref strTemp ) )
		{
			try
			{
				revieweventterm_from = DateTime.Parse( strTemp[ 0 ] );
				revieweventterm_to = DateTime.Parse( strTemp[ 1 ] );
			}
			catch ( Exception e )
			{
				LogManager.Log( LogLevel.essential, e.Message );
			}
		}
	}

#endregion

	#region Check Date ( 이벤터 기간 체크 )

	/// <summary>
	/// True only while the current time lies within the term, with both ends inclusive and compared
	/// to the second. A term whose _to value is midnight therefore ends at the start of that day.
	/// </summary>
	public bool CheckDate_namingeventterm()
	{
		// Only the from field is tested for being unset. A term with from set but to left at
		// MinValue fails the second comparison and yields false.
		if ( DateTime.MinValue == namingeventterm_from )
			return false;

		return ( ( namingeventterm_from <= DateTime.Now ) && ( namingeventterm_to >= DateTime.Now ) );
	}

	public bool CheckDate_revieweventterm()
	{
		if ( DateTime.MinValue == revieweventterm_from )
			return false;

		return ( ( revieweventterm_from <= DateTime.Now ) && ( revieweventterm_to >= DateTime.Now ) );
	}

	public bool CheckDate_eventrecharge()
	{
		if ( DateTime.MinValue == eventrechargeterm_from )
			return false;
		
		return ( ( eventrechargeterm_from <= DateTime.Now ) && ( eventrechargeterm_to >= DateTime.Now ) );
	}

	public bool CheckDate_checkineventterm()
	{
		if ( DateTime.MinValue == checkineventterm_from )
			return false;
		
		return ( ( checkineventterm_from <= DateTime.Now ) && ( checkineventterm_to >= DateTime.Now ) );
	}

	public bool CheckDate_playeventterm()
	{
		if ( DateTime.MinValue == playeventterm_from )
			return false;
		
		return ( ( playeventterm_from <= DateTime.Now ) && ( playeventterm_to >= DateTime.Now ) );
	}

	#endregion

	#region  타임 이벤트 설정
	/// <summary>
	/// Registers two timer events with the same delay. One is on the application object and calls
	/// OnTimeEvent_EventLeftTimeCharge_Gacha, and the other targets the HeroStore scene with the
	/// messages SetEventTimerOnComplete and SetEventTimerOnAlive. A zero or negative time left
	/// registers nothing.
	/// </summary>
	public void ReqEventTimer_Gacha( int timeLeftSec )
	{
		if ( 0 >= timeLeftSec )
		{
			Debug.Log( "tgEventLeftTimeCharge_Gacha == 0" );
			return;
		}

		MyEventUnit m_MyEventUnit = new MyEventUnit();
		m_MyEventUnit.go = MyApplication.Instance.gameObject;
		m_MyEventUnit.onComplete = OnTimeEvent_EventLeftTimeCharge_Gacha;
		m_MyEventUnit._eventType = MyEventType.Type1;
		m_MyEventUnit._nextEventSec = timeLeftSec;
		MyApplication.Instance.MyEventManager.AddEvent( m_MyEventUnit );

		MyEventUnit m_MyEventUnit_ = new MyEventUnit();
		m_MyEventUnit_.immediately = 1;
		m_MyEventUnit_.sceneName = SceneName.HeroStore;
		m_MyEventUnit_._eventType = MyEventType.Type3;
		m_MyEventUnit_._nextEventSec = timeLeftSec;
		m_MyEventUnit_.sendMessageList.Add( "SetEventTimerOnComplete" );
		m_MyEventUnit_.sendMessageListOnAlive.Add( "SetEventTimerOnAlive" );
		MyApplication.Instance.MyEventManager.AddEvent( m_MyEventUnit_ );
	}

	/// <summary>
	/// Registers a single Type2 timer on the application object with no completion callback. A zero
	/// or negative time left registers nothing.
	/// </summary>
	public void ReqEventTimer_Token( int timeLeftSec )
	{
		if ( 0 >= timeLeftSec )
		{
			Debug.Log( "tgEventLeftTimeCharge_TrialCoin == 0" );
			return;
		}
		
		MyEventUnit m_MyEventUnit = new MyEventUnit();
		m_MyEventUnit.go = MyApplication.Instance.gameObject;
		m_MyEventUnit._eventType = MyEventType.Type2;
		m_MyEventUnit._nextEventSec = timeLeftSec;
		MyApplication.Instance.MyEventManager.AddEvent( m_MyEventUnit );
	}
	public void OnTimeEvent_EventLeftTimeCharge_Gacha( MyEventUnit eventInfo )
	{
	}
	#endregion

	#region Popup 처리
	/// <summary>
	/// onComplete gets false when this session already passed the check today, when the saved
	/// check-in date is today, or when the check-in term is inactive. Otherwise the session flag
	/// and date are set before the network call, so a second call during the request also gets
	/// false. The popup is queued and onComplete gets true only from the success callback.
	/// </summary>
	public void ShowPopup_CheckInEvent( System.Action<bool> onComplete )
	{
		// Comparing day of year lets the guard lapse when the calendar day changes while the app
		// stays open.
		if ( checkInEvent_sendDate.DayOfYear != DateTime.Now.DayOfYear )
			checkInEvent_firstCheck = false;

		if ( checkInEvent_firstCheck )
		{
			Debug.Log( "ShowPopup_CheckInEvent aleady cheked" );
			onComplete( false );
			return;
		}

		string lastCheckInDate = SaveManager.GetCheckInDate();

		if ( false == string.IsNullOrEmpty( lastCheckInDate ) )
		{
			// Only the date parts are compared, so a saved time at any hour today counts as
			// already shown.
			if ( DateTime.Now.Date == DateTime.Parse( lastCheckInDate ).Date )
			{
				LogManager.Log( LogLevel.normal, "ShowPopup_CheckInEvent : already show today" );
				onComplete( false );
				return;
			}
		}

		if ( false == CheckDate_checkineventterm() )
		{
			LogManager.Log( LogLevel.normal, "ShowPopup_CheckInEvent : not event term" );
			onComplete( false );
			return;
		}

		checkInEvent_firstCheck = true;
		checkInEvent_sendDate = DateTime.Now;

		// Runs after the server request succeeds, and reads DailyLoginCount when the callback runs
		// rather than when the request starts.
		DelDataReceiveComplete func = delegate()
		{
			Popup_Event_CheckIn_Today_param p = new Popup_Event_CheckIn_Today_param();
			p.param_checkInCount = MyApplication.Instance.UserInfoManager.GetUserInfo().DailyLoginCount;
			p.param_rewardItemGroupIndex = checkInEvent_GoodsPackageID;

			LogManager.Log( LogLevel.normal, "ShowPopup_CheckInEvent day = " + p.param_checkInCount );

			PopupInfo info = new PopupInfo( POPUPTYPE.EVENT_CHECKIN_TODAY, p );
			PopupManager.Instance.Add( info );

			onComplete( true );
		};

		DelDataReceiveFail fail = delegate()
		{
			onComplete( false );
		};

		// 서버에 저장먼저
		MyApplication.Instance.NetworkManager.Net_CheckinEventReward( func, fail );
	}

	/// <summary>
	/// Runs once per session because the guard is set before the rank check. Even when LastWeekRank
	/// is below 0 and nothing is queued, later calls do nothing until Clear_LocalData.
	/// </summary>
	public void ShowPopup_LaskWeekRank()
	{
		if ( bShowLaskWeekRank )
			return;

		bShowLaskWeekRank = true;
		if ( MyApplication.Instance.UserInfoManager.GetRewardWeeklyInfo().LastWeekRank > -1 )
		{
			PopUp_RewardWeeklyRanking_param p = new PopUp_RewardWeeklyRanking_param(  );
			PopupInfo info = new PopupInfo( POPUPTYPE.REWARD_WEEKLY_RANK, p );
			info._param = p;
			PopupManager.Instance.Add( info );
		}
	}

	/// <summary>
	/// The guard is set only after DailyCrystal is found nonzero. A call made while it is zero
	/// therefore leaves later calls free to queue the popup.
	/// </summary>
	public void ShowPopup_DailyEvent()
	{
		if ( bShowDailyEvent )
			return;

		if ( MyApplication.Instance.UserInfoManager.GetUserInfo().DailyCrystal == 0 )
		{
			Debug.Log( "GameEventInfo.cs : ShowPopup_DailyEvent : GetUserInfo().DailyCrystal == 0" );
			return;
		}

		Popup_Event_DailyBonus_param p = new Popup_Event_DailyBonus_param();

		bShowDailyEvent = true;
		LogManager.Log( LogLevel.normal, "GameEventInfo.cs : ShowPopup_DailyEvent" );

		PopupInfo info = new PopupInfo( POPUPTYPE.EVENT_DAILY_BONUS, p );
		info._param = p;

		PopupManager.Instance.Add( info );
	}

	/// <summary>
	/// Queues the invite bonus popup and asks PopupManager to show the next popup right away, with
	/// no session guard.
	/// </summary>
	public void ShowPopup_InviteReward()
	{
		Popup_Event_InviteBonus_param p = new Popup_Event_InviteBonus_param();

		PopupInfo info = new PopupInfo( POPUPTYPE.EVENT_INVITE_BONUS, p );
		PopupManager.Instance.Add( info );
		PopupManager.Instance.ShowPopupNext();
	}

	/// <summary>
	/// Only error codes 5320 and 5321 map to a string-table message shown in an OK popup. Any other
	/// code is logged and shows nothing.
	/// </summary>
	public void ShowPopup_InviteFailed( int iErrorCode )
	{
		Debug.Log( "ShowPopup_InviteFailed : Error Code " + iErrorCode );

		string msg = string.Empty;
		if ( iErrorCode == 5320 )
		{
			msg = DataManager.GetStringMapData( 5909 ).Data;
		}
		else if ( iErrorCode == 5321 )
		{
			msg = DataManager.GetStringMapData( 6504 ).Data;
		}
		else
		{
			return;
		}
		Popup_OK_param p = new Popup_OK_param();
		p._contents = msg;
		p.UpdateTransform_param = 0;
		PopupInfo info = new PopupInfo( POPUPTYPE.OK, p );
		PopupManager.Instance.Add( info );
		PopupManager.Instance.ShowPopupNext();
	}
	#endregion

	#region EventRecharge 특별처리
	/// <summary>
	/// Returns the in-memory flag set by Set_CanShowEventRechargeShow. It starts true and is not
	/// saved.
	/// </summary>
	public bool Can_Show_EventRecharge_From_LocalData()
	{
		return canShowRechargeDlg;
	}


	/// <summary>
	/// True only when the saved record for the current ProviderUid already holds this recharge
	/// term's end date. Unreadable data, or an account without a record, gives false.
	/// </summary>
	public bool Is_Show_EventRecharge_From_LocalData()
	{
		string kakao = MyApplication.Instance.UserInfoManager.GetUserInfo().ProviderUid;

		LocalData_Event data = GetLocalEventData();
		if ( null == data )
		{
			return false; 
		}

		if ( false == data.dataList.ContainsKey( kakao ) )
		{
			return false;
		}

		bool result = data.dataList[ kakao ].event_eventRechargeList.Contains( eventrechargeterm_to.ToString() );
		return result;
	}

	/// <summary>
	/// Returns milestone 1 or 2 when the distance has reached its threshold and its flag is not yet
	/// set, checking the lowest first, else 0. Distances of 100000 or more return 0 before saved
	/// data is read. For example, 45000 with no flags returns 1, and after Save_PlayEvent(45000) it
	/// returns 0.
	/// </summary>
	public int Check_PlayEvent_LocalData( int distance )
	{
		if ( PlayEventDistance[ 2 ] <= distance )
		{
			Debug.Log( "GameEventInfo.cs : Check_PlayEvent_LocalData-> distance return : " + distance );
			return 0;
		}

		string kakao = MyApplication.Instance.UserInfoManager.GetUserInfo().ProviderUid;

		LocalData_Event data = GetLocalEventData();
		if ( null == data )
		{
			return 0;
		}

		if ( false == data.dataList.ContainsKey( kakao ) )
		{
			return 0;
		}

		if ( false == data.dataList[ kakao ].event_showDistance_1 && PlayEventDistance[ 0 ] <= distance )
		{
			return 1;
		}

		if ( false == data.dataList[ kakao ].event_showDistance_2 && PlayEventDistance[ 1 ] <= distance )
		{
			return 2;
		}

		if ( false == data.dataList[ kakao ].event_showDistance_3 && PlayEventDistance[ 2 ] <= distance )
		{
			return 3;
		}

		return 0;

	}

	public void Set_CanShowEventRechargeShow( bool canShowRechargeDlg )
	{
		this.canShowRechargeDlg = canShowRechargeDlg;
	}

	/// <summary>
	/// Marks the current recharge term as shown for this account and writes every record back. An
	/// account without a record gets one first, and a term already present is not added again.
	/// </summary>
	public void Save_EventRechargeShow()
	{
		string kakao = MyApplication.Instance.UserInfoManager.GetUserInfo().ProviderUid;

		LocalData_Event data = GetLocalEventData();
		if ( null == data )
		{
			return; 
		}

		if ( false == data.dataList.ContainsKey( kakao ) )
		{
			data.dataList.Add( kakao, new LocalData_Event.localData( kakao ) );
		}

		bool isContained = data.dataList[ kakao ].event_eventRechargeList.Contains( eventrechargeterm_to.ToString() );
		if ( false == isContained )
		{
			data.dataList[ kakao ].event_eventRechargeList.Add( eventrechargeterm_to.ToString() );
		}
		
		SaveLocalEventData( data );
	}

	/// <summary>
	/// Sets each milestone flag whose threshold the distance reaches, so 40000 sets _1 and _2 and
	/// 100000 sets all three. Flags already true stay true, and the record is saved even when
	/// nothing changed.
	/// </summary>
	public void Save_PlayEvent( int distance )
	{
		string kakao = MyApplication.Instance.UserInfoManager.GetUserInfo().ProviderUid;

		LocalData_Event data = GetLocalEventData();
		if ( null == data )
		{
			return; 
		}
		
		if ( false == data.dataList.ContainsKey( kakao ) )
		{
			data.dataList.Add( kakao, new LocalData_Event.localData( kakao ) );
		}
	
		if ( PlayEventDistance[ 0 ] <= distance )
		{
			data.dataList[ kakao ].event_showDistance_1 = true;
		}
		
		if ( PlayEventDistance[ 1 ] <= distance )
		{
			data.dataList[ kakao ].event_showDistance_2 = true;
		}
		
		if ( PlayEventDistance[ 2 ] <= distance )
		{
			data.dataList[ kakao ].event_showDistance_3 = true;
		}
		
		SaveLocalEventData( data );
	}

	/// <summary>
	/// Builds a fresh LocalData_Event from the saved JSON on each call, so changes to the returned
	/// object persist only through SaveLocalEventData. An empty store is first seeded with a record
	/// for the current ProviderUid and then read back. A missing key, wrong type or parse failure
	/// is logged and gives null, which callers treat as no data.
	/// </summary>
	LocalData_Event GetLocalEventData()
	{
		try
		{
			string strJson = SaveManager.GetString( "GameEventInfo" );
			if ( string.IsNullOrEmpty( strJson ) )
			{
				SaveLocalEventData( new LocalData_Event( MyApplication.Instance.UserInfoManager.GetUserInfo().ProviderUid ) );
				strJson = SaveManager.GetString( "GameEventInfo" );
			}

			// Read back in the form SaveLocalEventData writes: dataList maps each kakaoID to its fields.
			Dictionary<string, object> json = ( Dictionary<string, object> )MiniJSON.Json.Deserialize( strJson );
			LocalData_Event parsed = new LocalData_Event();
			// The casts assume MiniJSON's shapes: objects as Dictionary<string, object>, arrays as
			// List<object> and true/false as bool.
			foreach ( KeyValuePair<string, object> pair in ( Dictionary<string, object> )json[ "dataList" ] )
			{
				Dictionary<string, object> fields = ( Dictionary<string, object> )pair.Value;
				LocalData_Event.localData unit = new LocalData_Event.localData( ( string )fields[ "kakaoID" ] );
				unit.event_showDistance_1 = ( bool )fields[ "event_showDistance_1" ];
				unit.event_showDistance_2 = ( bool )fields[ "event_showDistance_2" ];
				unit.event_showDistance_3 = ( bool )fields[ "event_showDistance_3" ];
				foreach ( object term in ( List<object> )fields[ "event_eventRechargeList" ] )
					unit.event_eventRechargeList.Add( ( string )term );
				// The dictionary key comes from the JSON key, not the stored kakaoID field. Both
				// are written from the same pair in SaveLocalEventData.
				parsed.dataList.Add( pair.Key, unit );
			}
			
			return parsed;
		}
		catch ( Exception exception )
		{
			Debug.Log( string.Format( "Problem in GameEventInfo.GetLocalEventData: {0}", exception ) );
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Overwrites the whole GameEventInfo entry with every account's record. A failure to store is
	/// logged, not thrown.
	/// </summary>
	void SaveLocalEventData( LocalData_Event data )
	{
		// MiniJSON writes dictionaries, lists and plain values, so the data goes in as those.
		Dictionary<string, object> dataList = new Dictionary<string, object>();
		// The recharge HashSet is copied into a List<object> so that it serializes as a JSON
		// array.
		foreach ( KeyValuePair<string, LocalData_Event.localData> pair in data.dataList )
			dataList.Add( pair.Key, new Dictionary<string, object> { { "kakaoID", pair.Value.kakaoID }, { "event_showDistance_1", pair.Value.event_showDistance_1 },
				{ "event_showDistance_2", pair.Value.event_showDistance_2 }, { "event_showDistance_3", pair.Value.event_showDistance_3 },
				{ "event_eventRechargeList", new List<object>( pair.Value.event_eventRechargeList ) } } );
		string json = MiniJSON.Json.Serialize( new Dictionary<string, object> { { "dataList", dataList } } );

		try
		{
			SaveManager.SetString( "GameEventInfo", json );
		}
		catch ( Exception exception )
		{
			LogManager.LogException( exception );
		}
	}
	#endregion
}
