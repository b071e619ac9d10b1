/*
 * Runs one play session from loading to result. OnAwake sets the ready state and loads the UI and
 * tutorial scenes additively. OnStart begins map generation and the StartPlay coroutine, which
 * waits for the UI, characters and background, raises a loading progress value, and then switches
 * to play. While playing, OnUpdate and the overridden gameplay events copy values onto the in-game
 * UI. Death moves to gameover once and, except in guest play, opens the result scene a second
 * later. There the result getters derive scores from PlayInfo and PlayDataController, and play
 * time is real time minus the accumulated pause spans.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayGame : Play
{
	public enum State
	{
		none,
		
		ready,
		play,
		gameover,
	}
	
	/// <summary>
	/// Moves ready, play, gameover in that order; OnUpdate acts only in play, and DieCharacter uses
	/// gameover to run once.
	/// </summary>
	private State _state;
	
	//------------------------------
	[SerializeField]
	private bool _superUltraInvincible;
	[SerializeField]
	private MapBackgroundManager _mapBackgroundManager;
	[SerializeField]
	private PathManager _pathManager;
	[SerializeField]
	private Camera _loadingDummyCamera;
	[SerializeField]
	private AudioSource _bgm;
	
	//------------------------------
	private float _loadingProgressRate = 0.0f;
	/// <summary>
	/// Stays 0 until the UI instance exists, then StartPlay raises it in fixed steps up to 1.0.
	/// </summary>
	public float LoadingProgressRate
	{
		get
		{
			return this._loadingProgressRate;
		}
	}
			
	public State GetState()
	{
		return this._state;
	}
	
	public override bool IsPlaying()
	{
		return State.play == this._state;
	}
			
	//------------------------------
	private float playStartTime = 0.0f;
	/// <summary>
	/// Set only in ShowResult, so PlayTime gives a meaningful value only after the result is shown.
	/// </summary>
	private float playEndTime = 0.0f;
	/// <summary>
	/// Total seconds removed from PlayTime, increased by both the PlayEndPauseTime and
	/// PlayOnEnableTime setters.
	/// </summary>
	private float playSavePauseTime = 0.0f;
	
	/// <summary>
	/// Writing these public fields directly skips the logging; the pause total grows only through
	/// the PlayEndPauseTime setter.
	/// </summary>
	public float _playStartPauseTime = 0.0f;
	public float _playEndPauseTime = 0.0f;
	private float _playOnDisableTime = 0.0f;	
	private float _playOnEnableTime = 0.0f;	
	
	public float PlayStartPauseTime
	{
		get
		{
			Debug.Log("_playStartPauseTime : " + _playStartPauseTime);
			return _playStartPauseTime;
		}
		set
		{
			_playStartPauseTime = value;
			Debug.Log("_playStartPauseTime : " + _playStartPauseTime);
		}
	}

	/// <summary>
	/// The setter adds end minus start to the pause total, so PlayStartPauseTime must be set first;
	/// e.g. start 40.0 and end 55.5 add 15.5.
	/// </summary>
	public float PlayEndPauseTime
	{
		get
		{
			Debug.Log("_playEndPauseTime : " + _playEndPauseTime);
			return _playEndPauseTime;
		}
		set
		{
			_playEndPauseTime = value;
			Debug.Log("_playEndPauseTime : " + _playEndPauseTime);
			playSavePauseTime += _playEndPauseTime - _playStartPauseTime;
			Debug.Log("_playStartPauseTime : " + _playStartPauseTime + ", _playEndPauseTime : " + _playEndPauseTime);
			Debug.Log("playSavePauseTime : " + playSavePauseTime);
		}
	}

	/// <summary>
	/// Example: start 10.0, end 190.0 and 30.5 paused give (int)149.5 = 149 seconds.
	/// </summary>
	public int PlayTime
	{
		get
		{
			return (int)(playEndTime - playStartTime - playSavePauseTime);
		}
	}
	
	public float PlayOnDisableTime
	{
		get
		{
			Debug.Log("_playOnDisableTime : " + _playOnDisableTime);
			return _playOnDisableTime;
		}
		set
		{
			_playOnDisableTime = value;
			Debug.Log("_playOnDisableTime : " + _playOnDisableTime);
		}
	}

	/// <summary>
	/// Adds the span since the last PlayOnDisableTime; e.g. disable at 100.0 and enable at 130.5
	/// add 30.5 seconds.
	/// </summary>
	public float PlayOnEnableTime
	{
		get
		{
			Debug.Log("_playOnEnableTime : " + _playOnEnableTime);
			return _playOnEnableTime;
		}
		set
		{
			_playOnEnableTime = value;
			Debug.Log("_playOnEnableTime : " + _playOnEnableTime);
			playSavePauseTime += _playOnEnableTime - _playOnDisableTime;
			Debug.Log("_playOnDisableTime : " + _playOnDisableTime + ", _playOnEnableTime : " + _playOnEnableTime);
			Debug.Log("playSavePauseTime : " + playSavePauseTime);
		}
	}
	
	//------------------------------
	// Pause.
	private void OnApplicationPause (bool pauseStatus)
	{
		// In the editor, application pause spans are never subtracted from play time.
		if (Application.isEditor == true)
		{
			return;
		}
				
		if (null == MyUIInGame.instance)
		{
			return;
		}	
		
		// No span is recorded while the in-game UI reports paused or a tutorial is showing.
		if (MyUIInGame.instance.IsPaused == true)
		{
			Debug.Log("MyUIInGame.instance.IsPaused");
			return;
		}		

		if (MyUIInGameTutorial.Instance.GetIsShowTutorial() == true)
		{
			Debug.Log("MyUIInGameTutorial.Instance.GetIsShowTutorial");
			return;
		}

		// * calculate play time.
		if (pauseStatus == true)
		{
			Debug.Log("MyApplication OnDisable");
			if (null != Play.Instance)
			{
				PlayOnDisableTime = Time.realtimeSinceStartup;
			}
		}
		else
		{
			Debug.Log("MyApplication OnEnable");
			if (null != Play.Instance)
			{
				PlayOnEnableTime = Time.realtimeSinceStartup;
			}		
		}
	}
	
	//------------------------------
	protected override void OnAwake()
	{
		// Ready keeps OnUpdate idle until StartPlay switches to play.
		this._state = State.ready;
		
		MyApplication.Instance.LoadLevelAdditive(SceneName.InGameUI);	
		MyApplication.Instance.LoadLevelAdditive(SceneName.InGameTutorial);	
		
		// Turned back on in ShowResult.
		MyApplication.Instance.NetworkManager.enabled = false;
	}

	/// <summary>
	/// The start time is taken before StartPlay's loading and intro waits, so those seconds count
	/// toward PlayTime.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
	
		// * calculate play time.
		playStartTime = Time.realtimeSinceStartup;
		
		this.PlayDataController.ApplyInfo();
				
		// * 생성
		this.MapGenerator.StartGenerate();
		
		StartCoroutine(this.StartPlay());
	}
	
	private void ApplyItemsToUI()
	{
		// Owned items are added in a fixed order, which is the order the UI receives them.
		List<ItemType> items = new List<ItemType>();
		
		if (PlayDataController.ItemWaspWing == true) items.Add(ItemType.WaspWing);
		if (PlayDataController.ItemCaptainShield == true) items.Add(ItemType.CaptainShield);
		if (PlayDataController.ItemBlessMarvel == true) items.Add(ItemType.BlessMarvel);
		if (PlayDataController.ItemMjolnirProtection == true) items.Add(ItemType.MjolnirProtection);
		if (PlayDataController.ItemHeroSpirit == true) items.Add(ItemType.HeroSpirit);
		
		MyUIInGame.instance.ShopItemInfo.SetShopItems(items.ToArray());
	}
	
	private IEnumerator StartPlay()
	{
		// Resets the time scale, so the WaitForSeconds calls below run at normal speed.
		Time.timeScale = 1.0f;
		
		// Polls until the additively loaded UI scene has registered its instance.
		while (null == MyUIInGame.instance)
		{
			yield return new WaitForSeconds(0.01f);
		}

		if (PlayDataController.ReverseTouch == true)
		{
			MyUIInGame.instance.Controller.SwapJumpAndAttackButtons();
		}
		
		// ui 표시.
		ApplyItemsToUI();
		yield return new WaitForSeconds(0.01f);
		
		this._loadingProgressRate = 0.1f;
		yield return new WaitForSeconds(0.01f);

		// * 캐릭터 로딩.
		this._loadingProgressRate = 0.2f;
		// The character init runs as its own coroutine; this one polls its completion flag every
		// 0.1 seconds.
		StartCoroutine(PlayCharacterManager.Init(PlayDataController.DeckCharacterTypes));
		while (false == PlayCharacterManager.IsInitComplete)
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.01f);
		
		// * 캐릭터 카메라 연결 설정
		Character currCharacter = PlayCharacterManager.GetCharacter(PlayDataController.StartCharacterType);
		MyUIInGame.instance.SetCharacterInfo(currCharacter);
		this._characterCameraLinker.Init(PlayCharacterManager, PlayDataController.CharacterStartPos.x);
		this._characterCameraLinker.Enable();
		
		// * 배경 로딩.
		StartCoroutine(this._mapBackgroundManager.BuildBackground(PlayDataController.DeckCharacterTypes));
		
		while (false == this._mapBackgroundManager.IsMapLoaded)
		{
			yield return new WaitForSeconds(0.1f);
		}		
		this._mapBackgroundManager.ChangeMapBackgroundImmediate(this.PlayDataController.StartCharacterType);
		// The background is set to the start character's map and held still until StartMove at the
		// start of play.
		this._mapBackgroundManager.StopMove();
		yield return new WaitForSeconds(0.01f);
				
			// These steps only wait, so progress goes from 0.3 to 1.0 over about 0.9 seconds.
			this._loadingProgressRate = 0.3f;
			yield return new WaitForSeconds(0.2f);
			this._loadingProgressRate = 0.4f;
			yield return new WaitForSeconds(0.2f);	
			this._loadingProgressRate = 0.6f;
			yield return new WaitForSeconds(0.2f);	
			this._loadingProgressRate = 0.8f;
			yield return new WaitForSeconds(0.2f);	
			this._loadingProgressRate = 1.0f;
			yield return new WaitForSeconds(0.1f);
		
		MyUIInGame.instance.SetDailyMissionContents();
		AudioController.PlayMusic("052413");
		yield return new WaitForSeconds(1.0f);

		// play effect.
		this.EffectController.PlayEffect("LokiEvent", null);
		// About three seconds pass between the music starting and control being handed to the
		// player.
		yield return new WaitForSeconds(2.0f);
		
		// start play.
		this._mapBackgroundManager.StartMove();
		// The override also sets the UI character info before the base class switches characters.
		ChangeCharacter(PlayDataController.StartCharacterType);

		this.ApplyItem();		
		
		// From here on OnUpdate updates the character and the distance display every frame.
		this._state = State.play;
		
		// The inspector flag adds an invincibility condition as play begins.
		if (this._superUltraInvincible == true)
		{
			this.ConditionController.AddCondition(new CommonConditionInvincible(9999999.0f, 999999.0f));
		}
		
		// 인트로 튜토리얼
		MyUIInGameTutorial.ShowTutorial(TutorialType.Intro, new DefaultDelegate(this.OnEndTutorialIntro));
	}
	
	/// <summary>
	/// The tutorials chain through callbacks: Intro, then Control, then OnEndTutorialControl, which
	/// does nothing.
	/// </summary>
	private void OnEndTutorialIntro()
	{
		// 버튼 설명 튜토리얼
		MyUIInGameTutorial.ShowTutorial(TutorialType.Control, new DefaultDelegate(this.OnEndTutorialControl));
	}
	
	private void OnEndTutorialControl()
	{
	}
	
	// ingame의 onUpdate를 불러야 하기에... 그런데 ingame 아이템 사용 때문에 사용하기.
	protected override void OnUpdate()
	{		
		// Both early returns leave only the play state to update; gameover also stops updates.
		if (State.ready == this._state)
		{
			return;
		}
		
		if (State.play != this._state)
		{
			return;
		}

		UpdateCharacter();
		
		if (null != MyUIInGame.instance)
		{
			MyUIInGame.instance.SetDistanceValue((int)this.PlayInfo.Distance);
		}		
	}
	
	/// <summary>
	/// Invoked by name one second after DieCharacter for non-guest play.
	/// </summary>
	private void ShowResult()
	{
		// * calculate play time.
		playEndTime = Time.realtimeSinceStartup;
		
		// The current character's horizontal speed rate is set to zero so it stops while the
		// result scene loads.
		this.PlayCharacterManager.CurrCharacter.MoveController.SetSpeedXRate(0.0f);
		
		MyApplication.Instance.NetworkManager.enabled = true;
		MyApplication.Instance.LoadLevelAdditive(SceneName.Result);
	}
	
	/// <summary>
	/// Example: distance 2500 adds 250, coin 120 adds 1200, contents 300 adds 300, giving 1750.
	/// </summary>
	public int GetResultScore()
	{
		float score = 
			this.GetResultDistance() / 10.0f + 
			this.GetResultCoin() * 10.0f + 
			this.GetResultContentsScore(); 
		return (int)score;
	}
	
	public int GetResultContentsScore()
	{
		// Each counter is multiplied by its per-item value from PlayDataController, and the hero
		// token score is added.
		int score = 
			PlayInfo.ContentsScoreInvincibleCount * PlayDataController.ContentsScoreInvincible + 
			PlayInfo.ContentsScoreMagneticCount * PlayDataController.ContentsScoreMagnetic + 
			PlayInfo.ContentsScoreRechargerCount * PlayDataController.ContentsScoreRecharger +
			this.GetResultHeroTokenScore();
		return score;
	}
	
	public CharacterType[] GetResultObtainedHeros()
	{
		CharacterType[] ret = PlayInfo.GetObtainedHeros();
		
		string log = "Heroes:";
		foreach (CharacterType characterType in ret)
		{
			log += " ";
			log += characterType;
		}
		Debug.Log(log);		
		return ret;
	}
	
	/// <summary>
	/// Counts distinct types; obtained heroes A, B, A give 2 here but 3 from
	/// GetResultObtainedHerosCount.
	/// </summary>
	public int GetResultUniqueObtainedHerosCount()
	{
		List<CharacterType> list = new List<CharacterType>();
		CharacterType[] obtainedHeros = PlayInfo.GetObtainedHeros();
		foreach (CharacterType characterType in obtainedHeros)
		{
			if (false == list.Contains(characterType))
			{
				list.Add(characterType);
			}
		}
		return list.Count;
	}
	
	public int GetResultObtainedHerosCount()
	{
		return GetResultObtainedHeros().Length;
	}
	
	public int GetResultHeroTokenScore()
	{
		CharacterType[] obtainedHeros = PlayInfo.GetObtainedHeros();
		// Every obtained hero scores, duplicates included.
		return obtainedHeros.Length * PlayDataController.ContentsScoreHeroToken;
	}
	
	/// <summary>
	/// Applies the crystal gain rate on top of the score; e.g. score 500 and rate 0.2 give 600.
	/// </summary>
	public int GetResultCoin()
	{
		float result = PlayInfo.Score;
		float gain = result * PlayDataController.GetGainCrystal();
		result += gain;
		return (int)result;		
	}
	
	/// <summary>
	/// Same gain as GetResultCoin, then divided by ten; e.g. 600 becomes 60.
	/// </summary>
	public int GetResultGold()
	{
		float result = PlayInfo.Score;
		float gain = result * PlayDataController.GetGainCrystal();
		result += gain;
		result = result / 10.0f;
		return (int)result;		
	}	
	
	public int GetResultDistance()
	{
		int result = (int)PlayInfo.Distance;
		return result;
	}
	
	public int GetResultSpecialAttackCount()
	{
		return PlayInfo.SpecialAttackCount;
	}
	
	public int GetResultMinionDeathCount()
	{
		return PlayInfo.MinionDeathCount;
	}
	
	public int GetResultMinionJumpDeathCount()
	{
		return PlayInfo.MinionJumpDeathCount;
	}
	
	public int GetResultCoinGroupObtainCount()
	{
		return PlayInfo.CoinGroupObtainCount;
	}
	
	public int GetResultUsedTrialCount(CharacterType characterType)
	{
		Character character = PlayCharacterManager.GetCharacter(characterType);
		if (null == character)
		{
			return 0;
		}
		return character.InfoController.UsedTrialCount;
	}
	
	/// <summary>
	/// Sums the running distance of every managed character whose hero type matches.
	/// </summary>
	public int GetResultDistance(HeroType heroType)
	{
		float distance = 0;
		IEnumerator enumerator = this.PlayCharacterManager.GetCharactersEnumerator();
		while (enumerator.MoveNext())
		{
			Character character = (Character)enumerator.Current;
			if (character.InfoController.HeroType == heroType)
			{
				distance += character.InfoController.RunningDistance;
			}
		}
		return (int)distance;
	}
	
	public int GetResultRechargerCount()
	{
		return PlayInfo.ContentsScoreRechargerCount;
	}
	
	public int GetResultInvincibleCount()
	{
		return PlayInfo.ContentsScoreInvincibleCount;
	}
	
	public int GetResultMagneticCount()
	{
		return PlayInfo.ContentsScoreMagneticCount;
	}
		
	public DeathType GetResultDeathType()
	{
		DeathType resultDeathType = DeathType.none;
		// Input types other than the three listed give DeathType.none.
		switch (PlayInfo.DeathStateInputType)
		{
		case StateInputType.BeAttacked:
			if (PlayInfo.IsBeAttackedByMinion == true)
			{
				resultDeathType = DeathType.Minion;
			}
			else
			{
				resultDeathType = DeathType.Obstacle;
			}
			break;
		case StateInputType.FallDeath:
			resultDeathType = DeathType.Gap;			
			break;
		case StateInputType.GetLeftBehind:
			resultDeathType = DeathType.GetLeftBehind;
			break;
		}
		return resultDeathType;
	}
	
	public CharacterType GetResultDeathSectionCharacterType()
	{
		// Uses the current character's x position at the time of the call, so call it before that
		// character moves again.
		MyPattern pattern = this.MapGenerator.GetPatternAt(this.PlayCharacterManager.CurrCharacter.transform.position.x);
		return pattern.CharacterType;
	}
	
	public int GetResultDeathSectionMapLevel()
	{
		MyPattern pattern = this.MapGenerator.GetPatternAt(this.PlayCharacterManager.CurrCharacter.transform.position.x);
		return pattern.MapLevel;
	}
	
	public override void ChangeCharacter(CharacterType characterType)
	{
		Character character = PlayCharacterManager.GetCharacter(characterType);
		MyUIInGame.instance.SetCharacterInfo(character);
		base.ChangeCharacter(characterType);
	}
	
	public override void ChangeCharacterToShield()
	{
		base.ChangeCharacterToShield();
		MyUIInGame.instance.SetSpecialAttackValue(PlayInfo.SpecialAttackGauge);
	}	
	
	public override void DieCharacter()
	{
		Debug.Log(String.Format("Game over: DieCharacter() state={0}", this._state));
		
		// Later calls return here, so the base death handling and the result scheduling run only
		// once.
		if (State.gameover == this._state)
			return;
	
		base.DieCharacter();		
		this._state = State.gameover;	
		
		MyUIInGameTutorial.Instance.SaveIsTutorialPlayed();
		
		// Guest play skips the result scene and restarts through SetStartInit.
		if (true == this.PlayDataController.IsGuestPlay)
		{
			MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
		}
		else
		{
			Invoke("ShowResult", 1.0f);
		}
	}
	
	public override void AddScore(float score)
	{
		base.AddScore(score);
		MyUIInGame.instance.SetGoldValue((int)PlayInfo.Score);
	}	
	
	public override void ObtainCoinGroup()
	{
		base.ObtainCoinGroup();
		CoinComboData comboData = DataManager.GetCoinComboData(PlayInfo.CoinGroupComboCount);
		MyUIInGame.instance.InGameScoreInfo.SetCombo(comboData.Bonus);
	}
	
	public override void RechargeSpecialAttackGauge(float rechargeValue)
	{
		base.RechargeSpecialAttackGauge(rechargeValue);
		MyUIInGame.instance.SetSpecialAttackValue(PlayInfo.SpecialAttackGauge);
		// The exact comparison works because PlayInfo clamps the gauge to exactly 1.0 when it
		// overflows; the tutorial is shown on every recharge that leaves the gauge full.
		if(PlayInfo.SpecialAttackGauge == 1.0f)
		{
			if(HeroType.Shield == this.PlayCharacterManager.CurrCharacter.InfoController.HeroType)
			{
				MyUIInGameTutorial.ShowTutorial(TutorialType.ShieldFullCharge, null);
			}
			else
			{
				// For other heroes, the special attack tutorial appears after a one-second delay.
				Invoke("ShowTutorialSpecialAttack",1.0f);
			}
		}
	}
	
	private void ShowTutorialSpecialAttack()
	{
		MyUIInGameTutorial.ShowTutorial(TutorialType.SpecialAttack, null);
	}

	public override void ConsumeSpecialAttackGauge()
	{
		base.ConsumeSpecialAttackGauge();
		MyUIInGame.instance.ClearSpecialAttackValue();
	}
	
	protected override void OnStartUseItem(ItemType itemType)
	{
		// Items listed here get either StartFocus or ShortFocus; unlisted item types change
		// nothing in the UI.
		switch (itemType)
		{
		case ItemType.WaspWing:
			MyUIInGame.instance.ShopItemInfo.StartFocus(itemType);
			break;
		case ItemType.CaptainShield:
			MyUIInGame.instance.ShopItemInfo.StartFocus(itemType);
			break;
		case ItemType.BlessMarvel:
			MyUIInGame.instance.ShopItemInfo.ShortFocus(itemType);
			break;
		case ItemType.MjolnirProtection:
			MyUIInGame.instance.ShopItemInfo.ShortFocus(itemType);
			break;			
		case ItemType.HeroSpirit:
			MyUIInGame.instance.ShopItemInfo.StartFocus(itemType);
			break;			
		}
	}
	
	protected override void OnEndUseItem(ItemType itemType)
	{
		MyUIInGame.instance.ShopItemInfo.Disappear(itemType);
	}
	
	protected override void OnStartUseGatcha(GatchaType gatchaType)
	{
		switch (gatchaType)
		{
		case GatchaType.KeepHero:
			MyUIInGame.instance.GatchaItemInfo.StartFocus(gatchaType);
			break;
		case GatchaType.KeepInvincible:
			MyUIInGame.instance.GatchaItemInfo.ShortFocus(gatchaType);
			break;
		case GatchaType.KeepMagnetic:
			MyUIInGame.instance.GatchaItemInfo.ShortFocus(gatchaType);
			break;
		case GatchaType.MoreCoin:
			MyUIInGame.instance.GatchaItemInfo.ShortFocus(gatchaType);
			break;
		case GatchaType.MostCoin:
			MyUIInGame.instance.GatchaItemInfo.StartFocus(gatchaType);
			break;
		case GatchaType.ObstacleCoin:
			MyUIInGame.instance.GatchaItemInfo.StartFocus(gatchaType);
			break;
		case GatchaType.ObstacleSA:
			MyUIInGame.instance.GatchaItemInfo.StartFocus(gatchaType);
			break;
		case GatchaType.RunDeath:
			MyUIInGame.instance.GatchaItemInfo.StartFocus(gatchaType);
			break;
		case GatchaType.SAGaugeCharge:
			MyUIInGame.instance.GatchaItemInfo.ShortFocus(gatchaType);
			break;
		case GatchaType.SAGaugeHero:
			MyUIInGame.instance.GatchaItemInfo.ShortFocus(gatchaType);
			break;
		}
		
		// The notice popup is shown for every gatcha type, including types the switch does not
		// list.
		MyUIInGame.instance.ItemNoticePopup.ShowGatcha(gatchaType);
	}
	
	protected override void OnEndUseGatcha(GatchaType gatchaType)
	{
		MyUIInGame.instance.GatchaItemInfo.EndFocus(gatchaType);
	}
	
}
