/*
 * Shows each tutorial type at most once, using played flags for types 1 to 10 loaded from and
 * saved through SaveManager. Requests are queued. Showing the head pauses the game with timeScale
 * 0, which Update reasserts every frame, instantiates the prefab at _assetPath plus the type name
 * under the common panel, and marks that type played. The continue button starts accepting
 * messages after _forceDisableTouchDuration real seconds. Pressing it tears the panel down,
 * resumes time, and either shows the next queued tutorial or calls the stored end delegate.
 * ShowPauseMenu tears down and discards the whole queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyUIInGameTutorial : MyUIRoot
{
	[SerializeField]
	private string _assetPath;

	[SerializeField]
	private UIPanel _commonPanel;

	[SerializeField]
	private Collider _continueButtonCollider;

	[SerializeField]
	private UIButtonMessage _continueButtonMessage;

	[SerializeField]
	private float _forceDisableTouchDuration = 0.5f;

	private DefaultDelegate _onEndDel;

	private UIPanel _currentPanel;

	private Dictionary<TutorialType, bool> _tutorialPlayedInfoDic = new Dictionary<TutorialType, bool>();

	private List<TutorialType> _tutorialQueue = new List<TutorialType>();

	private bool _isShowTutorial;

	private static MyUIInGameTutorial _instance;

	private float _startTime;

	public static MyUIInGameTutorial Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
		UIMainCamera.enabled = false;
		_continueButtonCollider.enabled = false;
		_continueButtonMessage.enabled = false;
		// Starts hidden and disabled so Update does not force timeScale to 0 until a tutorial is
		// shown.
		base.enabled = false;
		Disable();
		// Covers TutorialType values 1 through 10 inclusive; SaveIsTutorialPlayed uses the same
		// range.
		for (int i = 1; i < 11; i++)
		{
			TutorialType tutorialType = (TutorialType)i;
			_tutorialPlayedInfoDic.Add(tutorialType, SaveManager.LoadIsTutorialPlayed(tutorialType));
		}
	}

	private void OnDestroy()
	{
		_instance = null;
	}

	public void SaveIsTutorialPlayed()
	{
		for (int i = 1; i < 11; i++)
		{
			TutorialType key = (TutorialType)i;
			bool value;
			_tutorialPlayedInfoDic.TryGetValue(key, out value);
			SaveManager.SaveIsTutorialPlayed(key, value);
		}
	}

	public bool GetIsShowTutorial()
	{
		return _isShowTutorial;
	}

	/// <summary>
	/// Returns false when there is no instance or the type was already played; returns true once
	/// the request is queued.
	/// </summary>
	public static bool ShowTutorial(TutorialType tutorialType, DefaultDelegate onEndDel = null)
	{
		if (null == _instance)
		{
			return false;
		}
		return _instance.Show(tutorialType, onEndDel);
	}

	private bool Show(TutorialType tutorialType, DefaultDelegate onEndDel)
	{
		bool value;
		_tutorialPlayedInfoDic.TryGetValue(tutorialType, out value);
		if (value)
		{
			return false;
		}
		// Each accepted request overwrites the delegate, so only the latest one runs when the
		// queue empties.
		_onEndDel = onEndDel;
		_tutorialQueue.Add(tutorialType);
		// Shows immediately only when nothing else is on screen; otherwise OnBtnContinue shows the
		// entry when it reaches the head of the queue.
		if (_tutorialQueue.Count == 1)
		{
			Show();
		}
		return true;
	}

	private void Show()
	{
		TutorialType tutorialType = _tutorialQueue[0];
		_isShowTutorial = true;
		_continueButtonCollider.enabled = true;
		_continueButtonMessage.enabled = false;
		Enable();
		PlayGame playGame = (PlayGame)Play.Instance;
		Time.timeScale = 0f;
		// The pause start is recorded in real time because scaled time stops at timeScale 0.
		playGame.PlayStartPauseTime = Time.realtimeSinceStartup;
		UIMainCamera.enabled = true;
		string path = _assetPath + tutorialType;
		UnityEngine.Object resource = ResourceManager.GetResource(path);
		GameObject gameObject = (GameObject)Object.Instantiate(resource);
		_currentPanel = gameObject.GetComponent<UIPanel>();
		_currentPanel.transform.parent = _commonPanel.transform;
		_currentPanel.transform.localPosition = Vector3.zero;
		_currentPanel.transform.localScale = Vector3.one;
		// Marks the type played in memory only; SaveIsTutorialPlayed persists the flag.
		_tutorialPlayedInfoDic.Remove(tutorialType);
		_tutorialPlayedInfoDic.Add(tutorialType, true);
		_startTime = Time.realtimeSinceStartup;
		base.enabled = true;
	}

	private void Update()
	{
		Time.timeScale = 0f;
		// Real time is used because timeScale is 0. With the default 0.5, taps are ignored until
		// the first frame at least 0.5 s after the tutorial appeared.
		if (!_continueButtonMessage.enabled && Time.realtimeSinceStartup - _startTime >= _forceDisableTouchDuration)
		{
			_continueButtonMessage.enabled = true;
		}
	}

	/// <summary>
	/// Unlike OnBtnContinue, this clears the whole queue without recording PlayEndPauseTime or
	/// calling the end delegate.
	/// </summary>
	public void ShowPauseMenu()
	{
		_isShowTutorial = false;
		base.enabled = false;
		_continueButtonCollider.enabled = false;
		_continueButtonMessage.enabled = false;
		Disable();
		UIMainCamera.enabled = false;
		Object.Destroy(_currentPanel.gameObject);
		Time.timeScale = 1f;
		_tutorialQueue.Clear();
	}

	private void OnBtnContinue(GameObject btn)
	{
		_isShowTutorial = false;
		base.enabled = false;
		_continueButtonCollider.enabled = false;
		_continueButtonMessage.enabled = false;
		Disable();
		UIMainCamera.enabled = false;
		Object.Destroy(_currentPanel.gameObject);
		Time.timeScale = 1f;
		PlayGame playGame = (PlayGame)Play.Instance;
		playGame.PlayEndPauseTime = Time.realtimeSinceStartup;
		// Drops the tutorial just closed, so index 0 is the next one to show.
		_tutorialQueue.RemoveAt(0);
		if (_tutorialQueue.Count > 0)
		{
			Show();
		}
		else if (_onEndDel != null)
		{
			_onEndDel();
		}
	}
}
