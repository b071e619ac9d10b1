/*
 * Acts as the in-game HUD hub: one shared instance exposes the score, special attack, mission,
 * shop, gacha and item-notice views, and forwards setter calls to them. The private button
 * handlers look up the current character through Play.Instance and pass control inputs to its
 * state controller. Pausing sets Time.timeScale to zero, records the real start time on the
 * PlayGame, stores OnEndPausePopup under a configured info key and loads the pause popup scene
 * additively. OnEndPausePopup restores time and destroys the popup. When the app resumes outside
 * the editor, a pause is raised only if a tutorial object exists and is not showing.
 */
using UnityEngine;

public class MyUIInGame : MyUI
{
	[SerializeField] private Camera _myCamera;

	[SerializeField] private MyUIInGameScoreInfo m_InGameScoreInfo;
	[SerializeField] private MyUIInGameSpecialAttackInfo m_InGameSAPInfo;
	[SerializeField] private MyUIInGameMissionInfo m_InGameSetMissionInfo;
	[SerializeField] private MyUIInGameController m_controller;
	[SerializeField] private UIPanel[] _panelsExceptController;
	[SerializeField] private GameObject[] _gameObjectsForDestroy;
	/// <summary>
	/// Key under which OnBtnPause stores the resume callback in InfoManager, so the additively
	/// loaded pause scene can look it up.
	/// </summary>
	[SerializeField] private string _pausePopupEndDelInfoKeyName;
	/// <summary>
	/// Set by OnBtnPause and cleared only by OnEndPausePopup; while true, further pause requests
	/// return early.
	/// </summary>
	bool _isPaused;

	[SerializeField] private MyUIInGameShopItemInfo _shopItemInfo;
	public MyUIInGameShopItemInfo ShopItemInfo
	{
		get { return _shopItemInfo; }
	}

	[SerializeField] private MyUIInGameGachaItemInfo _gatchaItemInfo;
	public MyUIInGameGachaItemInfo GatchaItemInfo
	{
		get { return _gatchaItemInfo; }
	}

	[SerializeField] private MyUIInGameItemNoticePopup _itemNoticePopup;
	public MyUIInGameItemNoticePopup ItemNoticePopup
	{
		get { return _itemNoticePopup; }
	}

	public bool IsPaused
	{
		get { return _isPaused; }
	}
	public Camera MyCamera
	{
		get { return _myCamera; }
	}
	public MyUIInGameScoreInfo InGameScoreInfo
	{
		get { return m_InGameScoreInfo; }
	}
	public MyUIInGameController Controller
	{
		get { return m_controller; }
	}

	#region singleton

	static MyUIInGame mInstance;
	public static MyUIInGame instance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		// A second copy does not replace the first, and only the owning copy clears the shared
		// instance.
		if (mInstance == null)
		{
			mInstance = this;
		}

		// These resets run for every copy, including one that did not become the shared instance.
		m_InGameSAPInfo.SAProgressValue = 0f;
		_itemNoticePopup.Disable();
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}
	#endregion

	#region member function

	public void SetCharacterInfo(Character character)
	{
		m_InGameSAPInfo.SetCharacterInfo(character);
		_gatchaItemInfo.SetCharacterInfo(character);
	}

	/// <summary>
	/// Nothing here turns the panels or colliders back on, so the rest of the HUD stays hidden and
	/// untouchable after this call.
	/// </summary>
	public void ShowOnlyController()
	{
		foreach (var panel in _panelsExceptController)
		{
			DisablePanelRecursively(panel.transform);
		}
	}

	/// <summary>
	/// Walks the whole subtree depth first, turning off both panels and colliders so hidden widgets
	/// also stop taking touches.
	/// </summary>
	void DisablePanelRecursively(Transform t)
	{
		UIPanel panel = t.GetComponent<UIPanel>();
		if (null != panel)
		{
			panel.enabled = false;
		}

		if (null != t.collider)
		{
			t.collider.enabled = false;
		}

		foreach (Transform child in t)
		{
			DisablePanelRecursively(child);
		}
	}


	/// <summary>
	/// Like the setters below, this goes through the static instance rather than this object, so it
	/// always acts on the copy registered in Awake.
	/// </summary>
	public void InitInGameUI()
	{
		// 스코어 초기화
		instance.m_InGameScoreInfo.InitScoreInfo();

		// 스페셜어택 초기화
		instance.m_InGameSAPInfo.InitProgress();
	}

	public void SetDailyMissionContents()
	{
		m_InGameSetMissionInfo.SetDailyMissionContents();
	}

	// 금액을 더한다.
	public void AddGoldValue(int _Gold)
	{
		instance.m_InGameScoreInfo.GoldValue += _Gold;
	}

	// 금액에 지정된 액수 만큼을 설정한다.
	public void SetGoldValue(int gold)
	{
		instance.m_InGameScoreInfo.GoldValue = gold;
	}

	// 거리를 설정한다
	public void SetDistanceValue(int _Distance)
	{
		instance.m_InGameScoreInfo.DistanceValue = _Distance;
	}

	// 스페셜어택 값을 클리어 한다.
	public void ClearSpecialAttackValue()
	{
		instance.m_InGameSAPInfo.InitProgress();
	}

	// 스페셜어택 값을 더한다.
	public void AddSpecialAttackValue(float _floatValue)
	{
		instance.m_InGameSAPInfo.SAProgressValue += _floatValue;
	}

	// 스페셜어택 값을 설정한다.
	public void SetSpecialAttackValue(float floatValue)
	{
		instance.m_InGameSAPInfo.SAProgressValue = floatValue;
	}

	// 특정 히어로의 스킬을 사용할수 있도록 셋팅.
	public void SetCurrentHero(CharacterType _typeParam)
	{
		instance.m_InGameSAPInfo.CurrentCharacterType = _typeParam;
	}

	/// <summary>
	/// Jump down, stay and up become Control, ControlHold and ControlHoldEnd inputs; like the
	/// attack handlers, each does nothing when there is no Play or current character.
	/// </summary>
	void OnBtnJumpDown()
	{
		if (null == Play.Instance) { return; }

		Character currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (null == currCharacter) { return; }

		currCharacter.StateController.Input(StateInputType.Control, null);
	}

	void OnBtnJumpStay()
	{
		if (null == Play.Instance) { return; }

		Character currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (null == currCharacter) { return; }

		currCharacter.StateController.Input(StateInputType.ControlHold, null);
	}

	void OnBtnJumpUp()
	{
		if (null == Play.Instance) { return; }

		Character currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (null == currCharacter) { return; }

		currCharacter.StateController.Input(StateInputType.ControlHoldEnd, null);
	}

	void OnBtnAttack()
	{
		if (null == Play.Instance) { return; }

		Character currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (null == currCharacter) { return; }

		currCharacter.StateController.Input(StateInputType.Attack, null);
	}

	void OnBtnSpecialAttack()
	{
		if (null == Play.Instance) { return; }

		Character currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;
		if (null == currCharacter) { return; }

		currCharacter.StateController.Input(StateInputType.SpecialAttack, null);
	}

	/// <summary>
	/// The guards run in order: a loading screen, an active pause, then a shop-info play each
	/// cancel the request.
	/// </summary>
	public void OnBtnPause()
	{
		if (null != MyUILoading.Instance) { return; }
		if (_isPaused) { return; }
		if (Play.Instance is PlayShopInfo)
		{
			Debug.Log("Bypassing Pause while play is PlayShopInfo");
			return;
		}

        // Any Play that gets past the PlayShopInfo check is treated as a PlayGame.
        PlayGame play = (PlayGame)Play.Instance;

        // The tutorial's pause menu is shown even when the non-playing branch below returns
        // without pausing.
        if (MyUIInGameTutorial.Instance != null && MyUIInGameTutorial.Instance.GetIsShowTutorial())
        {
        	MyUIInGameTutorial.Instance.ShowPauseMenu();
        }

        // When play has not started, Play handles the pause itself, and the time scale and pause
        // flag stay untouched.
        if ( false == Play.Instance.IsPlaying() )
        {
            Play.Instance.HandleNonPlayingPause();
            return;
        }

		// Scaled time stops at zero, but realtimeSinceStartup keeps running, so it is used to
		// stamp when the pause began.
		Time.timeScale = 0f;
        play.PlayStartPauseTime = Time.realtimeSinceStartup;
		_isPaused = true;
		
		// The callback is registered before the scene loads so the popup can find it once it
		// starts.
		MyApplication.Instance.InfoManager.SetInfo(_pausePopupEndDelInfoKeyName, new DefaultDelegate(OnEndPausePopup));
		MyApplication.Instance.LoadLevelAdditive(SceneName.InGamePausePopUp);
	}

	public void OnEndPausePopup()
	{
		PlayGame play = (PlayGame)Play.Instance;
		// Time scale is always restored to 1, whatever it was before the pause.
		Time.timeScale = 1f;
		_isPaused = false;
		
		// The popup may already be gone, so it is destroyed only if its instance still exists.
		if (null != InGamePopUpPause.instance)
		{
			GameObject.Destroy(InGamePopUpPause.instance.gameObject);
		}
	}

	public void End()
	{
		foreach (var obj in _gameObjectsForDestroy)
		{
			// Entries that are unassigned or already destroyed compare equal to null and are
			// skipped.
			if (obj == null) { continue; }
			GameObject.Destroy(obj);
		}
	}

	#endregion

	void OnApplicationPause(bool pauseStatus)
	{
        if (Application.isEditor) {
            return;
        }
        // Only a resume (pauseStatus false) does anything; going to the background is ignored.
        if (pauseStatus) {
        } else {
            // PC에서도 앱 Pause 처리 !!

            if (MyUIInGameTutorial.Instance != null && MyUIInGameTutorial.Instance.GetIsShowTutorial() == false) {
				OnBtnPause();
            }
        }

	}
}
