/*
 * Shows the end-of-run results screen. On Start it fills the shared game-end record from the
 * finished run's stats, decides whether today's daily mission was met, and sends that record to
 * the server. The reply starts a chain of callbacks: friend list, rank-point update, friend
 * scores, shield info, then gift list. Each step passes to the next on success, and any failure
 * jumps straight to the final step, SuccessGetFriendScore. That step fills the labels, sends
 * analytics events, queues the result popups and moves the result view, kept off-screen since
 * Awake, into place. Copies of the mission info and friend scores taken in Start, before the
 * server exchange, supply the old best score and old rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using SmoothMoves;

public class MyUIResult : MyUI
{
	/// <summary>
	/// Server error codes that OnGameEndError maps to localized messages; any other code continues
	/// without a popup.
	/// </summary>
	public const int ERROR_SIMULTANEOUS_PLAY = 5504;
	public const int ERROR_POSSIBLE_NETWORK_ABUSE = 5505;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null outside this component's
	/// lifetime.
	/// </summary>
	private static MyUIResult _instance;

	/// <summary>
	/// Format strings set in the Inspector; each Set method passes its single value to
	/// string.Format as argument {0}.
	/// </summary>
	[SerializeField]
	private string _totalScoreTextFormat;
	[SerializeField]
	private string _myBestScoreTextFormat;
	[SerializeField]
	private string _obtainedCoinTextFormat;
	[SerializeField]
	private string _obtainedGoldTextFormat;
	[SerializeField]
	private string _distanceTextFormat;
	[SerializeField]
	private string _summonHeroScoreTextFormat;
	[SerializeField]
	private string _summonHeroScoreFormulaTextFormat;
	[SerializeField]
	private string _passScoreTextFormat;
	[SerializeField]
	private string _passGetCoinPerTextFormat;
	
		
	[SerializeField]
	private UILabel _CoinPerLabel;

	[SerializeField]
	private MyUIResultHeroBadgeList _uiHeroBadgeList;
	[SerializeField]
	private UILabel _totalScoreLabel;
	[SerializeField]
	private UILabel _myBestScoreLabel;
	[SerializeField]
	private UILabel _obtainedCoinLabel;
	[SerializeField]
	private UILabel _obtainedGoldLabel;
	[SerializeField]
	private UILabel _distanceLabel;
	[SerializeField]
	private UILabel _summonHeroScoreLabel;
	[SerializeField]
	private UILabel _summonHeroScoreLabelFormula;
	[SerializeField]
	private string _audioName;
	[SerializeField]
	GameObject m_ResultView;

	[SerializeField]
	private ProgressBar _ProgressBar;

	/// <summary>
	/// 1 when CheckDailyMission found that the run met the daily mission goal, else 0.
	/// SendInGameEndProc writes it into the game-end record, and CheckPopUpDailyMission reads it.
	/// </summary>
	private int m_DailyMissionClear;
	/// <summary>
	/// Copy of the mission info taken in Start before the server exchange. Its TopScore is the best
	/// score before this run, shown as the player's best and compared with the current value in
	/// CheckPopUpHighScore.
	/// </summary>
	private MissionInfo OldMissionInfo;
	
	public static MyUIResult Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Reused buffer for the trial-count string and the death-section analytics value; each use
	/// clears it first.
	/// </summary>
	private StringBuilder m_stringBuilder = new StringBuilder();
	
	public void SetTotalScore(int score)
	{
		this._totalScoreLabel.text = string.Format(this._totalScoreTextFormat, score);
	}

	public void SetMyBestScore(int myBestScore)
	{
		this._myBestScoreLabel.text = string.Format(this._myBestScoreTextFormat, myBestScore);
	}

	public void SetObtainedCoin(int obtainedCoin)
	{
		this._obtainedCoinLabel.text = string.Format(this._obtainedCoinTextFormat, obtainedCoin);
	}

	/// <summary>
	/// Takes a ready-made string, since SuccessGetFriendScore passes the crystal gain from the stat
	/// table as text.
	/// </summary>
	public void SetCoinPer(string coinPer)
	{
		this._CoinPerLabel.text = string.Format(this._passGetCoinPerTextFormat, coinPer);
	}


	public void SetObtainedGold(int obtainedGold)
	{
		this._obtainedGoldLabel.text = string.Format(this._obtainedGoldTextFormat, obtainedGold);
	}

	public void SetDistance(int distance)
	{
		this._distanceLabel.text = string.Format(this._distanceTextFormat, distance);
	}

	public void SetSummonHeroScore(int summonHeroScore)
	{
		this._summonHeroScoreLabel.text = string.Format(this._summonHeroScoreTextFormat, summonHeroScore);
	}
	
	public bool ScorePublishPermission
	{
		get;
		private set;
	}

	public void SetSummonHeroScoreFormula(int summonHeroTokenCount)
	{
		// The formula label and its format are optional; when either is missing the call does
		// nothing instead of throwing.
		if (this._summonHeroScoreLabelFormula == null || this._summonHeroScoreFormulaTextFormat == null)
			return;
			
		this._summonHeroScoreLabelFormula.text = string.Format(this._summonHeroScoreFormulaTextFormat, summonHeroTokenCount);
	}

	public void SetHeroBadges(params CharacterType[] characterTypes)
	{
		this._uiHeroBadgeList.SetHeroBadges(characterTypes);
	}


	void Awake()
	{
		Debug.Log("MyUIResult Awake.");

		// Hides the result view 1000 units below its slot until SuccessGetFriendScore has filled
		// it and moves it back to the origin.
		_instance = this;
		m_ResultView.transform.localPosition = new Vector3(0, -1000, 0);
	}

	// Use this for initialization
	void Start()
	{
		Debug.Log("MyUIResult Start.");

		EtceteraAndroid.askForReview (5, 0, 12, Localization.Localize("RATE_TITLE"), string.Empty, false);


		// The copies are cloned before the record is sent, since CheckPopUpHighScore and OldRank
		// later compare them with the current data.
		OldMissionInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo.Clone();
		OldFriendScore = MyApplication.Instance.UserInfoManager.GetFriendScoreClone();
		// SetParamGameEnd must fill the record before CheckDailyMission reads it, and both must
		// finish before SendInGameEndProc sends it.
		SetParamGameEnd();


		///DailyMission Clear Check
		UserInfo userinfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		// With two or more daily missions already done the check is skipped, and
		// m_DailyMissionClear keeps its field value, 0 unless set earlier.
		if (userinfo.MissionInfo.DailyMissionCount < 2)
		{
			CheckDailyMission();
		}

		/// 서버에 Game End Setting
		SendInGameEndProc();
	}

	void Update()
	{
		// Escape leaves for the ready lobby the same way as the ready button does.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			_ProgressBar.StartProgress();
			StartCoroutine("GoReadyLobby");
		}
	}

	void CheckForRating(int minRuns)
	{
		if (!PlayerPrefs.HasKey("NumRuns"))
		{
			PlayerPrefs.SetInt("NumRuns", 0);
		}
		int numRuns = PlayerPrefs.GetInt("NumRuns");
			
		numRuns++;
		PlayerPrefs.SetInt("NumRuns", numRuns);
			
		if (!PlayerPrefs.HasKey("HasRated"))
		{
			PlayerPrefs.SetInt("HasRated", 0);
		}
		if (PlayerPrefs.GetInt("HasRated") == 1)
		{
			return;
		}
			
		if (numRuns >= minRuns)
		{
			PlayerPrefs.SetInt("HasRated", 1);
		}
	}

	//Set Param
	void SetParamGameEnd()
	{
		// Copies the run's results into the shared game-end record that CheckDailyMission,
		// SendInGameEndProc and the achievement manager read later. DailyMissionClear is reset to
		// 0 here, and SendInGameEndProc sets it afterwards.
		PlayGame playGame = (PlayGame)Play.Instance;
		NetGameEndInfo gameEndInfo = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo();
		gameEndInfo.Wid = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;
		gameEndInfo.Distance = playGame.GetResultDistance();
		gameEndInfo.GetCoinCount = playGame.GetResultCoin();
		gameEndInfo.GetGoldCount = playGame.GetResultGold();
		gameEndInfo.GetHeroCoinCount = playGame.GetResultObtainedHerosCount();
		gameEndInfo.GetUniqueHeroCoinCount = playGame.GetResultUniqueObtainedHerosCount();
		gameEndInfo.UseSpecialAttackCount = playGame.GetResultSpecialAttackCount();
		gameEndInfo.DistanceJump = playGame.GetResultDistance(HeroType.jump);
		// Item use is the sum of the three pickup counts: 2 magnets, 1 invincible and 3 rechargers
		// give 6.
		gameEndInfo.UseItem = playGame.GetResultMagneticCount() + playGame.GetResultInvincibleCount() + playGame.GetResultRechargerCount();
		gameEndInfo.HuntMinion = playGame.GetResultMinionDeathCount();
		gameEndInfo.JumpMinion = playGame.GetResultMinionJumpDeathCount();
		gameEndInfo.DistanceSmash = playGame.GetResultDistance(HeroType.smash);
		gameEndInfo.DistanceFly = playGame.GetResultDistance(HeroType.fly);
		gameEndInfo.GetSpecialAttackRechargeCount = playGame.GetResultRechargerCount();
		gameEndInfo.GetCoinBonus = playGame.GetResultCoinGroupObtainCount();
		gameEndInfo.DailyMissionClear = 0;
		gameEndInfo.Score = playGame.GetResultScore();
        
        Debug.Log("**********************************************playGame.PlayTime");
		gameEndInfo.PlayTime = playGame.PlayTime;
		
		//Trial Mode
		gameEndInfo.TrialCount = "0";
		bool EndFlag = MyApplication.Instance.UserInfoManager.GetUserInfo().IsTrialMax();

		bool trialFinish = false;

		// Clears the shared buffer before building the trial string.
		m_stringBuilder.Remove(0, m_stringBuilder.Length);
		// Walks each character from Hulk through MariaHill in enum order. For each one it appends
		// the remaining trials, the stored count minus the trials used this run, with no
		// separator. Stored counts are rewritten only for characters used this run. Stored counts
		// 3, 1, 2 with the first character used once give "212".
		for (int i=(int)CharacterType.Hulk;i<=(int)CharacterType.MariaHill;i++)
		{
			int curTrialCount = MyApplication.Instance.UserInfoManager.GetUserInfo().GetTrialValue((CharacterType)i);
			int usedTrialCount = playGame.GetResultUsedTrialCount((CharacterType)i);
			Debug.Log((CharacterType)i + " GetResultUsedTrialCount : " + usedTrialCount);
			int endTrialCount =  curTrialCount - usedTrialCount;
			
			m_stringBuilder.Append(endTrialCount.ToString());
			if (usedTrialCount > 0)
			{
				MyApplication.Instance.UserInfoManager.GetUserInfo().SetTrialCountValue((CharacterType)i, endTrialCount);
				trialFinish = true;
			}
		}

		// A fixed suffix closes the string, so the example above becomes "212555".
		m_stringBuilder.Append("555");
		gameEndInfo.TrialCount = m_stringBuilder.ToString();

		Debug.Log("gameEndInfo.TrialCount : " + gameEndInfo.TrialCount);
		// The achievement manager is handed the record for its checks after the results are shown.
		AchievementManager.Instance.gameEndInfo = gameEndInfo;
	}

	/// <summary>
	/// Compares the stat named by today's mission code with the mission's target from the data
	/// table, and marks the mission cleared when the stat reaches or passes the target. DayDistance
	/// with a target of 1000 and a 1200 run gives 1. Mission types not listed leave 0.
	/// </summary>
	void CheckDailyMission()
	{
		NetGameEndInfo gameEndInfo = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo();
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		
		///Daily Mission Clear Check		
		DailyMissionData csvDailyMissionData = DataManager.GetDailyMissionData((DailyMissionType)userInfo.MissionInfo.DailyMissionCode);
		m_DailyMissionClear = 0;
		switch ((DailyMissionType)userInfo.MissionInfo.DailyMissionCode)
		{
		case DailyMissionType.DayDistance:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.Distance)
				m_DailyMissionClear = 1;
			break;
		case DailyMissionType.DayHeroToken:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.GetHeroCoinCount)
				m_DailyMissionClear = 1;
			break;
		case DailyMissionType.DayRecharger:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.GetSpecialAttackRechargeCount)
				m_DailyMissionClear = 1;
			break;
		case DailyMissionType.DayCoin:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.GetCoinCount)
				m_DailyMissionClear = 1;
			break;
		case DailyMissionType.DaySpecialAttack:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.UseSpecialAttackCount)
				m_DailyMissionClear = 1;
			break;
		case DailyMissionType.DayPoint:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.Score)
				m_DailyMissionClear = 1;
			break;
		case DailyMissionType.DayMinion:
			if (csvDailyMissionData.MissionParam <= gameEndInfo.HuntMinion)
				m_DailyMissionClear = 1;
			break;
		}
	}



	//server -Result
	void SendInGameEndProc()
	{
		Debug.Log("Sending game end results.");
		NetGameEndInfo gameEndInfo = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo();
		
		Debug.Log("Got game end information.");

		// The clear flag is written just before sending, since SetParamGameEnd reset it to 0.
		gameEndInfo.DailyMissionClear = m_DailyMissionClear;
		  
		Debug.Log("Ready to make 'gameend' request.");
		// Success continues the chain in HandleGameEndResults. Failure goes to GameEndFailed,
		// which still shows the results.
		MyApplication.Instance.UserInfoManager.SetInGameEnd(new DefaultDelegate(HandleGameEndResults), new DefaultFailedDelegate(GameEndFailed));
	}

	/// <summary>
	/// On failure this logs and falls through to showing the result view.
	/// </summary>
	void GameEndFailed()
	{
		Debug.Log("Failure from 'gameend'.");
		DelReflashShieldPointFaield();
	}




	/// <summary>
	/// Unknown codes skip the popup and go straight on. The two known codes queue an OK popup whose
	/// callback resumes the chain at the friend-score step, skipping the friend list and rank-point
	/// update.
	/// </summary>
	public void OnGameEndError(int errorID)
	{
		string _message = null;
		if (errorID == ERROR_SIMULTANEOUS_PLAY)
		{
			_message = Localization.Localize("SIMULTANEOUS_PLAY");
		}
		else if(errorID == ERROR_POSSIBLE_NETWORK_ABUSE)
		{
			_message = Localization.Localize("INVALID_ACTION");
		}

		if(_message!=null){
			// 팝업을 띄운다.
			var prop = new Popup_OK_param();
			prop._contents = _message;

			// 팝업 인파라메터 세팅
			prop.UpdateTransform_param = 0;
			prop.Value1_del= ContinueAfterGameEndError;

			MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.OK, prop);
    
			// 팝업을 팝업리스트에 등록한다.
			MyUIInGamePopupManager.Instance.Add(infoBox1);
			
			MyUIInGamePopupManager.Instance.ShowPopupNext();
		}
		else{
			ContinueAfterGameEndError();
		}

	}

	void ContinueAfterGameEndError()
	{
		GetFriendScoreProc();
	}

	void RestartGame()
	{
		Debug.Log("Restarting game from result screen.");

		MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
	}

	/// <summary>
	/// Takes the new gold balance from the server reply and reports the change to analytics: an old
	/// balance of 1000 and a new one of 1250 give a delta of 250.
	/// </summary>
	void HandleGameEndResults()
	{
		Debug.Log("Handling results from 'gameend'.");
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		
		int _iOldMoney = userInfo.GameMoney;
		userInfo.GameMoney = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().GoldBalance;
		int _iNowMoney =  userInfo.GameMoney;
		float _gOld = (float)_iOldMoney;
		float _gNow = (float)_iNowMoney;
		float _compare = _gNow - _gOld;
		
		// balance reads back the value just stored from the reply.
		UserInfo userInfo_v = MyApplication.Instance.UserInfoManager.GetUserInfo();
		int balance = userInfo_v.GameMoney;

		TaldaTix.itemInfo el_item_run_reward = new TaldaTix.itemInfo("run_reward", "1");
		MyApplication.Instance.SendDMOCurrencyAction("gold", _compare, "endofrun", el_item_run_reward, "consumable", balance, null);
		
		// Friendlistprotocol selects which network path fetches the friend list. Both paths
		// continue to SuccessGameEndProc on success and fall back to showing the results on
		// failure.
		if (MyApplication.Instance.NetworkManager.Friendlistprotocol == 0)
			MyApplication.Instance.NetworkManager.Net_FriendList(new DelDataReceiveComplete(SuccessGameEndProc), new DelDataReceiveFail(DelReflashShieldPointFaield));
		else
			NetworkMain.Instance().SendProcGetFriendList(new DelDataReceiveComplete(SuccessGameEndProc), new DelDataReceiveFail(DelReflashShieldPointFaield));
	}

	void SuccessGameEndProc()
	{
		Debug.Log("SuccessGameEndProc()");
		/// Update Rankpoint
		PlayGame playGame = (PlayGame)Play.Instance;
		// Posts this run's score and distance as rank points, then fetches friend scores.
		NetworkMain.Instance().SendProcUpdateRankPoint(playGame.GetResultScore(), playGame.GetResultDistance(), new DelDataReceiveComplete(GetFriendScoreProc),
			new DelDataReceiveFail(DelReflashShieldPointFaield));
	}

	void GetFriendScoreProc()
	{
		// The steps that follow are shield info, then the gift list, then the results screen.
		NetworkMain.Instance().SendProcGetFriendScore(new DelDataReceiveComplete(CheckShieldPoint), new DelDataReceiveFail(DelReflashShieldPointFaield));
	}
	

	void CheckShieldPoint()
	{
		MyApplication.Instance.UserInfoManager.GetMyShieldReflashInfo(new DefaultDelegate(GetGiftList), new DefaultFailedDelegate(DelReflashShieldPointFaield));
	}
	
	void GetGiftList()
	{
		MyApplication.Instance.NetworkManager.Net_GiftList(new DelDataReceiveComplete(SuccessGetFriendScore),
		                                                  new DelDataReceiveFail(DelReflashShieldPointFaield));
	}
	
	/// <summary>
	/// Shared failure handler for every step in the chain. It skips the remaining requests and
	/// shows the results with whatever data is at hand.
	/// </summary>
	void DelReflashShieldPointFaield()
	{
		SuccessGetFriendScore();
	}


	/// <summary>
	/// Final step of every path through the chain, reached on success or on any failure.
	/// </summary>
	void SuccessGetFriendScore()
	{
		MyApplication.Instance.NetworkManager.CreateFriendRankInfo();
		PlayGame playGame = (PlayGame)Play.Instance;
		SetObtainedCoin(playGame.GetResultCoin());
		SetObtainedGold(playGame.GetResultGold());

		// Each result value is also sent as a "result" analytics event next to its label.
		MyApplication.Instance.SendDMOgameAction("result", "Account_GameGold", playGame.GetResultGold().ToString(), string.Empty);

		///RateLevel
		int oreRateLevel = 0;

		int _fOreRateLevel = 10;  //기본레벨


		oreRateLevel = MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel;

		/////
		string localData = "0";
		// The player's ore rate level picks the row of the character stat table whose crystal gain
		// is shown as the coin-per value.
		CharacterStatData csvCharacterStatData = DataManager.GetCharacterStatData(oreRateLevel);	
		localData = csvCharacterStatData.Gain_crystal.ToString();
		
		
		SetCoinPer(localData);
		
////거리
		SetDistance(playGame.GetResultDistance());
		MyApplication.Instance.SendDMOgameAction("result", "Account_RunDistance", playGame.GetResultDistance().ToString(), string.Empty);
		

		int total = playGame.GetResultScore();
		SetTotalScore(total);
		MyApplication.Instance.SendDMOgameAction("result", "Account_GamePoint", total.ToString(), string.Empty);

		// Shows the best score from before this run, taken from the copy made in Start.
		SetMyBestScore(OldMissionInfo.TopScore);

		SetSummonHeroScore(playGame.GetResultHeroTokenScore());
		SetHeroBadges(playGame.GetResultObtainedHeros());
		SetSummonHeroScoreFormula(playGame.GetResultObtainedHerosCount());
		
		MyApplication.Instance.SendDMOgameAction("result", "Account_Use_SpecialAttack", playGame.GetResultSpecialAttackCount().ToString(), string.Empty);

		// Brings the result view from its hidden position into view, now that all labels are set.
		m_ResultView.transform.localPosition = new Vector3(0, 0, 0);

		// The analytics value is the character type, "_Level_", then the map level, for example
		// "Hulk_Level_3".
		m_stringBuilder.Remove(0, m_stringBuilder.Length);
		m_stringBuilder.Append(playGame.GetResultDeathSectionCharacterType().ToString());
		m_stringBuilder.Append("_Level_");
		m_stringBuilder.Append(playGame.GetResultDeathSectionMapLevel().ToString());
		//gameover
		MyApplication.Instance.SendDMOgameAction("result", "GameOver_setion", m_stringBuilder.ToString(), string.Empty);

		//gameover res
		switch (playGame.GetResultDeathType())
		{
		// Each of these death types sends its own game-over event; any other death type sends
		// none.
		case DeathType.Minion:
			MyApplication.Instance.SendDMOgameAction("result", "GameOver_minion", string.Empty, string.Empty);
			break;
		case DeathType.Obstacle:
			MyApplication.Instance.SendDMOgameAction("result", "GameOver_obstacle", string.Empty, string.Empty);
			break;
		case DeathType.GetLeftBehind:
			MyApplication.Instance.SendDMOgameAction("result", "GameOver_wall", string.Empty, string.Empty);
			break;
		case DeathType.Gap:
			MyApplication.Instance.SendDMOgameAction("result", "GameOver_gap", string.Empty, string.Empty);
			break;
		}
		
		// The popups are only queued here, in this order: high score, rank-up, daily mission, then
		// the review and distance events. ShowPopupNext below starts showing them, after
		// achievements have been checked.
		CheckPopUpHighScore();
		CheckPopUpRankUp();
		CheckPopUpDailyMission();
		CheckPopUpEventReview();
		CheckPopUpEventDistance();
		
		// Achievements are checked after the popups are queued and before display begins.
		AchievementManager.Instance.CheckAchievements();
		
		MyUIInGamePopupManager.Instance.ShowPopupNext();

		// Plays the results sound once display of the popup queue has started.
		AudioController.Play(_audioName);
	}

	/// <summary>
	/// An old best of 0 counts as no earlier record, so no popup appears in that case. An old best
	/// of 500 and a new one of 800 queue a high-record popup with both values.
	/// </summary>
	void CheckPopUpHighScore()
	{
		MissionInfo missionInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo;
		
		int _OldHighScore = 0;
		int _NewHighScore = 0;
		_OldHighScore = OldMissionInfo.TopScore;
		_NewHighScore = missionInfo.TopScore;
		
		if ((_OldHighScore != 0 ) && (_OldHighScore < _NewHighScore))
		{
			// 팝업을 띄운다.
			var prop = new MyUIPopup_HighRecord_param();
			prop._OldHighScore = _OldHighScore;
			prop._NewHighScore = _NewHighScore;
			MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.HIGHRECORD, prop);
			// 팝업을 팝업리스트에 등록한다.
			MyUIInGamePopupManager.Instance.Add(infoBox1);
		}
	}

	void CheckPopUpRankUp()
	{
		FriendScore friendRank = MyApplication.Instance.UserInfoManager.GetFriendScore();
		int my_user_wid = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;
		// With only the player in the list there is no rank to gain.
		if (friendRank.Count() <= 1) return ;
		int myUserScore = friendRank.GetFriendScoreInfo(my_user_wid).Score;
		
		IEnumerator enumerator = friendRank.GetUnitInfosEnumerator();
		int nNowRank = friendRank.Count();
		Dictionary<int, int> sortedFriendScores = new Dictionary<int, int>();
		Dictionary<int, int> myFriendScores = new Dictionary<int, int>();
		
		while (enumerator.MoveNext())
		{
			FriendUnitScore t = (FriendUnitScore)enumerator.Current;
			// Duplicate wids keep only their first score.
			if (!myFriendScores.ContainsKey(t.Wid))
			{
				myFriendScores.Add(t.Wid, t.Score);	
			}
		}
		
		// Scores are sorted ascending. The walk below starts at rank Count and drops by one for
		// each entry passed before the player, so rank 1 is the highest score. With A=100, me=300,
		// B=500 and Count 3, passing A drops the rank to 2. The player is then found at rank 2,
		// and A is kept as the friend just below.
		List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(myFriendScores);

		list.Sort((firstPair, nextPair) => {
			return firstPair.Value.CompareTo(nextPair.Value);
			});

		IEnumerator ie = list.GetEnumerator();
		while(ie.MoveNext())
		{
			KeyValuePair<int, int> pair = (KeyValuePair<int, int>) ie.Current;
			sortedFriendScores.Add(pair.Key, pair.Value);
		}
		
		int myRank = 0;
		int friendRank_wid = 0;
		int pastFriendRank = 0;
		
		foreach (int wid in sortedFriendScores.Keys)
		{
			if (wid == my_user_wid)
			{
				friendRank_wid = pastFriendRank;
				myRank = nNowRank;
				break;
			}
			
			nNowRank--;
			pastFriendRank = wid;
		}
		
		// OldRank computes the same kind of rank from the copy taken in Start.
		int nOldRank = OldRank();
		
		// A smaller number is a better place, so this holds only when the player moved up.
		if (myRank < nOldRank)
		{			
			// 팝업을 띄운다.
			var prop = new MyUIPopup_RankUp_param();
			// Rank-up amount: an old rank of 4 and a new rank of 2 give 2. The friend shown is the
			// one passed last during the walk, placed one rank below the player.
			prop._UpRank = Mathf.Abs(myRank - nOldRank);
			prop._myWid = my_user_wid;
			prop._myRank = myRank;
			prop._myScore = sortedFriendScores[my_user_wid];
			
			prop._friendWid = friendRank_wid;
			prop._friendRank = myRank + 1;
			prop._friendScore = sortedFriendScores[friendRank_wid];
			
			MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.RANKUP, prop);
			// 팝업을 팝업리스트에 등록한다.
			MyUIInGamePopupManager.Instance.Add(infoBox1);
		}
	}

	/// <summary>
	/// Friend scores as they were in Start, before this run's rank points were sent.
	/// </summary>
	private FriendScore OldFriendScore;
	/// <summary>
	/// Same ranking walk as CheckPopUpRankUp, applied to the copy. myRank stays 0 when the player's
	/// wid is not reached in the walk.
	/// </summary>
	int OldRank()
	{
		int my_user_wid = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;
		int myUserScore = OldFriendScore.GetFriendScoreInfo(my_user_wid).Score;
		
		IEnumerator enumerator = OldFriendScore.GetUnitInfosEnumerator();
		int nNowRank = OldFriendScore.Count();
		Dictionary<int, int> sortedFriendScores = new Dictionary<int, int>();
		Dictionary<int, int> myFriendScores = new Dictionary<int, int>();
		
		while (enumerator.MoveNext())
		{
			FriendUnitScore t = (FriendUnitScore)enumerator.Current;
			if (!myFriendScores.ContainsKey(t.Wid))
			{
				myFriendScores.Add(t.Wid, t.Score);	
			}
		}
		
		List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(myFriendScores);

		list.Sort((firstPair, nextPair) => {
			return firstPair.Value.CompareTo(nextPair.Value);
			});

		IEnumerator ie = list.GetEnumerator();
		while(ie.MoveNext())
		{
			KeyValuePair<int, int> pair = (KeyValuePair<int, int>) ie.Current;
			sortedFriendScores.Add(pair.Key, pair.Value);
		}
		
		int myRank = 0;
		
		foreach (int wid in sortedFriendScores.Keys)
		{
			if (wid == my_user_wid)
			{
				myRank = nNowRank;
				break;
			}
			
			nNowRank--;
		}

		
		return myRank;
	}

	/// <summary>
	/// Runs only when this run cleared the daily mission. A reply with item number and amount both
	/// 0 means no reward. A DailyMissionCount of 1 in the reply is an item reward, 2 is a gold
	/// reward, and other counts queue nothing.
	/// </summary>
	void CheckPopUpDailyMission()
	{
		
		if (m_DailyMissionClear == 1)
		{
			int _itemNumber = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().ItemNumber;
			int _amount = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().Amount;
			
			if ((_itemNumber == 0) && (_amount == 0))
			{
				return;
			}
			
			if(MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().DailyMissionCount == 1)
			{
				UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
				ItemListInfo itemInfo = userInfo.ItemListInfo;
				
				
				// itemType
				ItemType _nItemType = (ItemType)MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().ItemNumber;

				// The local count of the reward item goes up by one, so 4 becomes 5; the popup
				// shows the reply's Amount.
				int itemAmount = 0;
				itemAmount = itemInfo.GetItemInfo(_nItemType).Amount;
				itemInfo.ReplaceItemInfo(new ItemInfo(_nItemType, itemAmount+1));

				
				// 팝업을 띄운다.
				var prop = new MyUIPopup_DailyMission_param();
				
				prop._ItemType = _nItemType;
				prop._ItemAmount = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().Amount;
				MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.DAILYMISSION, prop);
				// 팝업을 팝업리스트에 등록한다.
				MyUIInGamePopupManager.Instance.Add(infoBox1);
			}
			else if(MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().DailyMissionCount == 2)
			{
				UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
				// Gold reward: the local balance takes the reply's GoldBalance, and the popup uses
				// ItemType.none.
				userInfo.GameMoney = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().GoldBalance;
				
				// 팝업을 띄운다.
				var prop = new MyUIPopup_DailyMission_param();
				
				prop._ItemType = ItemType.none;
				prop._ItemAmount = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo().Amount;
				MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.DAILYMISSION, prop);
				// 팝업을 팝업리스트에 등록한다.
				MyUIInGamePopupManager.Instance.Add(infoBox1);
			}
		}
	}

	void CheckPopUpHeroMission()
	{
		CharacterType _nNewCharacterType = CharacterType.none;
		Dictionary<CharacterType, HeroCharacterInfo> _noOwnedHeroDic = new Dictionary<CharacterType, HeroCharacterInfo>();
		MyUIHeroListInfoForReadyLobby myOwntHeroList = MyApplication.Instance.UserInfoManager.GetmyBuyHero();
		MyUIHeroListInfoForStore myBuyableHeroList = MyApplication.Instance.UserInfoManager.GetmyBuyable();
		
		IEnumerator enumerator_buyable = myBuyableHeroList.GetHeroCharacterInfoDicEnumerator();
		while (enumerator_buyable.MoveNext())
		{
			KeyValuePair<CharacterType, HeroCharacterInfo> kvp_byable = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator_buyable.Current;
			HeroCharacterInfo heroUnitInfo_buyable = (HeroCharacterInfo)kvp_byable.Value;
			
			if ((heroUnitInfo_buyable.HeroID != CharacterType.Agent) && (heroUnitInfo_buyable.HeroID != CharacterType.NickFury) && (heroUnitInfo_buyable.HeroID != CharacterType.MariaHill))
			{
				CharacterData csvHeroDataBuyable = DataManager.GetCharacterData(heroUnitInfo_buyable.HeroID);
				
				if (csvHeroDataBuyable.Buyable)
				{
					_noOwnedHeroDic.Add(heroUnitInfo_buyable.HeroID, heroUnitInfo_buyable);
					
					IEnumerator enumerator_owned = myOwntHeroList.GetHeroCharacterInfoDicEnumerator();
					while (enumerator_owned.MoveNext())
					{
						KeyValuePair<CharacterType, HeroCharacterInfo> kvp_owned = (KeyValuePair<CharacterType, HeroCharacterInfo>)enumerator_owned.Current;
						HeroCharacterInfo heroUnitInfo_owned = (HeroCharacterInfo)kvp_owned.Value;
						if ((heroUnitInfo_owned.HeroID != CharacterType.Agent) && (heroUnitInfo_owned.HeroID != CharacterType.NickFury) && (heroUnitInfo_owned.HeroID != CharacterType.MariaHill))
						{
							CharacterData csvHeroDataBuyable_owned = DataManager.GetCharacterData(heroUnitInfo_owned.HeroID);
							if (csvHeroDataBuyable_owned.Buyable)
							{
								HeroCharacterInfo dataInfo = null;
								bool isHeroValid = _noOwnedHeroDic.TryGetValue(heroUnitInfo_owned.HeroID, out dataInfo);
								if (isHeroValid)
								{
									_noOwnedHeroDic.Remove(heroUnitInfo_owned.HeroID);
								}
							}
						}
					}
				}
			}
		}
		
		
	}



	/// <summary>
	/// Show type 1 requires the review event term to be current. A player who has written a review
	/// is never asked. Otherwise the popup comes when the play count % 3 is 1, that is on plays 1,
	/// 4 and 7. Type 1 queues the dated popup, type 2 the undated one, and other types nothing.
	/// </summary>
	void CheckPopUpEventReview()
	{
		if (MyApplication.Instance.UserInfoManager.GetGameEventInfo().ReviewEventShowType == 1)
		{
			if (!MyApplication.Instance.UserInfoManager.GetGameEventInfo().CheckDate_revieweventterm())
			{
				return;
			}
		}
		
		bool blSelect = true;
		if (SaveManager.IsReviewWrite())
		{
			blSelect = false;
		}
		else
		{
			blSelect = (SaveManager.GetGamePlayCount() % 3) == 1;
		}
		
		if (!blSelect)
		{
			return;
		}
		
		LogManager.Log(LogLevel.normal, "CheckPopUpEventReview");
		if (MyApplication.Instance.UserInfoManager.GetGameEventInfo().ReviewEventShowType == 1)
		{
			// 팝업을 띄운다.
			var prop = new Popup_Event_Review_param();
			MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.EVENT_REVIEW, prop);
			// 팝업을 팝업리스트에 등록한다.
			MyUIInGamePopupManager.Instance.Add(infoBox1);
		}
		else if(MyApplication.Instance.UserInfoManager.GetGameEventInfo().ReviewEventShowType == 2)
		{
			// 팝업을 띄운다.
			var prop = new Popup_Event_Review_NoDateTime_param();
			MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.EVENT_REVIEW_NODATE, prop);
			// 팝업을 팝업리스트에 등록한다.
			MyUIInGamePopupManager.Instance.Add(infoBox1);	
		}
	}
	
	/// <summary>
	/// Outside the play-event term nothing happens. The local check runs on the total distance
	/// before Save_PlayEvent stores it. A result of 0 means no popup, 1 refreshes user info and 2
	/// refreshes item counts. The popup is queued at once, without waiting for either refresh.
	/// </summary>
	void CheckPopUpEventDistance()
	{
		if (!MyApplication.Instance.UserInfoManager.GetGameEventInfo().CheckDate_playeventterm())
		{
			return;
		}
		
		MissionInfo userTotalData = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo;
		
		int myTotalDistance = userTotalData.Distance;
		int _bEventGiveItem = MyApplication.Instance.UserInfoManager.GetGameEventInfo().Check_PlayEvent_LocalData(myTotalDistance);
		MyApplication.Instance.UserInfoManager.GetGameEventInfo().Save_PlayEvent(myTotalDistance);
		
		if (_bEventGiveItem == 0)
		{
			//내구간은 광고없음
			return;
		}
		
		var prop = new Popup_Event_PlayDistance_param();
		
		prop.Value1_param_distance = myTotalDistance;
		
		if (_bEventGiveItem == 1)
		{
			// Type1 , type2 지급
			MyApplication.Instance.UserInfoManager.GetRefreshGameUserInfo(
				delegate()
				{
				},
				
				delegate()
				{
				});
		}
		else if (_bEventGiveItem == 2)
		{
			// Type3 , type4 지급
			MyApplication.Instance.UserInfoManager.GetRefreshItemCountInfo(
				delegate()
				{
					return;
				},
				
				delegate()
				{
					return;
				});
		}
		
		LogManager.Log(LogLevel.normal,"CheckPopUpEventDistance distance : "+myTotalDistance.ToString()); 
		MyUIPopupInfo infoBox1 = new MyUIPopupInfo(INGAMEPOPUPTYPE.EVENT_DISTANCE, prop);
		// 팝업을 팝업리스트에 등록한다.
		MyUIInGamePopupManager.Instance.Add(infoBox1);
	}
	
	/// <summary>
	/// Walks the character's mission rows in table order and marks mission n done when its target
	/// is at most missionValue[n]. A target of 50 and a value of 60 give true.
	/// </summary>
	public bool[] SetMissions(CharacterType characterType)
	{
		DoubleKeyDataGroup missionDataGroup = DataManager.CharacterMissionDataManager.GetDoubleKeyDataGroupByKey1(characterType);
		int[] missionValue = MyApplication.Instance.UserInfoManager.GetCharacterMissionData(characterType);
		
		bool[] missions = new bool[3];
		
		IEnumerator enumerator = missionDataGroup.GetEnumerator();
		int numMission = 0;
		while (enumerator.MoveNext())
		{
			KeyValuePair<object, DoubleKeyData> kvp = (KeyValuePair<object, DoubleKeyData>)enumerator.Current;
			CharacterMissionData currentMissionData = (CharacterMissionData)kvp.Value;
			MissionData missionData = DataManager.GetMissionData(currentMissionData.ID2);
			
			if (currentMissionData.MissionParam <= missionValue[numMission])
			{
				missions[numMission] = true;
			} else {
				missions[numMission] = false;
			}
			
			++numMission;
		}
		
		return missions;
	}
	
	void SetPopUpHeroMission(CharacterType _type)
	{

	}
	
	void FailedGameEndProc()
	{
	}

	/// <summary>
	/// Clears the static reference so Instance does not point at a destroyed object.
	/// </summary>
	void OnDestroy()
	{
		_instance = null;
	}


	/// <summary>
	/// Shows the progress bar, then goes to the ready lobby through GoReadyLobby.
	/// </summary>
	private void OnBtnReadyGame(GameObject btnObj)
	{
		_ProgressBar.StartProgress();

		LogManager.Log(LogLevel.temp, "OnBtnReadyGame");

		StartCoroutine("GoReadyLobby");
	}
	
	/// <summary>
	/// Waits 0.2 seconds, records MyUIReadyLobby as the UI root name, then loads the shared UI
	/// scene.
	/// </summary>
	IEnumerator GoReadyLobby()
	{
		//연출보여줄시간
		yield return new WaitForSeconds(0.2f);
		//ReadyLobby 의 Root이름을 바꿔준다.
		MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIReadyLobby");
		//LoadingLevel 을 로딩해준다.
		MyApplication.Instance.LoadLevel(SceneName.UICommon);
	}
}
