/*
 * Shows a loading screen that survives the scene change, loads the game scene asynchronously and
 * shows the combined progress as a whole-number percentage. Awake shows a random tip and schedules
 * StartPlay. StartPlay enters loadScene, where Update scales the async progress by _loadSceneRate.
 * The scene-loaded callback then switches to readyGame, where the remaining share follows the
 * game's own loading rate. When both parts sum to exactly 1, updating stops and the root is
 * destroyed half a second later.
 */
using System;
using UnityEngine;

public class MyUILoading : MyUIRoot
{
	private enum State
	{
		none,
		loadScene,
		readyGame,
	}

	[SerializeField]
	private float _loadSceneRate = 0.5f;		// シーンロード割合
	[SerializeField]
	private float _progressSpeed = 0.2f;		// 表示バーの割合増加速度

	[SerializeField]
	private UILabel _progressLabel;
	[SerializeField]
	private string _progressTextFormat;

	[SerializeField]
	private UILabel _tipLabel;
	[SerializeField]
	private int _tipStringMapIdMin = 4000;
	[SerializeField]
	private int _tipStringMapIdMax = 4014;

	private AsyncOperation _asyncOperation;
	private float _loadSceneProgress;			// シーンロードの進捗
	private float _readyGameProgress;			// ゲーム開始準備の進捗
	private float _readyGameRate;				// ゲーム開始準備割合
	private float _elapsedTime = 0f;

	private State _state = State.none;

	private static MyUILoading _instance = null;
	public static MyUILoading Instance { get { return _instance; } }

	public void Disable()
	{
		GameObject.Destroy(this.transform.root.gameObject);
	}

	void Awake()
	{
		// Play_userDataIgnitionでタイムスケールが変更されたままでロード処理されないようにここでリセットする
		Time.timeScale = 1f;

		_instance = this;
		// The two shares always add up to 1, so with the default 0.5 each phase fills half the
		// bar.
		_readyGameRate = 1f - _loadSceneRate;			// ゲーム開始準備割合

		ShowTip();

		GC.Collect();
		Resources.UnloadUnusedAssets();

		Invoke("StartPlay", 1f);			// 毎回すぐに呼び出すとバトルシーン遷移時に引っ掛かることがあるので, 1f待つ.
		DontDestroyOnLoad(this.transform.root.gameObject);
	}

	void OnDestroy()
	{
		Debug.Log ("Loading screen OnDestroy.");
		_instance = null;
	}

	private void ShowTip()
	{
		int count = _tipStringMapIdMax - _tipStringMapIdMin + 1;
		int n = Common.RandomInt(count);
		int stringMapId = _tipStringMapIdMin + n;

		// 4013だけはWEBサーバが謎の制御を行っているのでスキップします
		if(stringMapId == 4013){
			stringMapId = 4014;
		}

		_tipLabel.text = Localization.Localize(stringMapId.ToString());
	}

	private void StartPlay()
	{
		_state = State.loadScene;

		MyApplication.Instance.LoadLevelAsync(SceneName.RJSGame, () => {
			this.OnEndLoadScene();
		}, (asyncOperation) => {
			this.SetAsyncOperation(asyncOperation);
		});
	}

	private void OnEndLoadScene()
	{
		// Snaps the scene share to its full value so the readyGame phase builds on exactly
		// _loadSceneRate.
		_loadSceneProgress = _loadSceneRate;
		_state = State.readyGame;
	}

	private void SetAsyncOperation(AsyncOperation asyncOperation)
	{
		_asyncOperation = asyncOperation;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		switch (_state)
		{
		case State.loadScene:
			this.UpdateLoadScene();
			break;
		case State.readyGame:
			this.UpdateReadyGame();
			break;
		}

		float progress = _loadSceneProgress + _readyGameProgress;
		_progressLabel.text = ((int)(progress * 100f)).ToString();

		_elapsedTime += Time.deltaTime;

		// 終了
		if (progress == 1f)
		{
			this.enabled = false;

			this.Invoke("Disable", 0.5f);

		}
	}

	private void UpdateLoadScene()
	{
		// Requires SetAsyncOperation to have run first; for example, progress 0.6 at rate 0.5
		// gives 0.3.
		_loadSceneProgress = _asyncOperation.progress * _loadSceneRate;
	}

	private void UpdateReadyGame()
	{
		PlayGame playGame = (PlayGame)Play.Instance;

		if(playGame == null){
			Debug.LogError("Play is NULL.");
			Debug.Break();
		}

		float value = playGame.LoadingProgressRate * _readyGameRate;
		

		// Grows by at most _progressSpeed per second and is capped by the game's reported rate, so
		// with 0.2 and a 0.5 share the bar needs at least 2.5 seconds to fill.
		_readyGameProgress += _progressSpeed * Time.deltaTime;

		if (_readyGameProgress > value)
		{
			_readyGameProgress = value;
		}
	}
}
