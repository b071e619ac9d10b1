/*
 * Once Show is called, a per-frame state machine loads the ShopInfo scene additively through
 * MyApplication and spins a progress bar while the load runs. The load callback moves the state on
 * to readyGame, which closes the popup and hides the background. Each frame adds the load and
 * ready progress together, and if the sum is exactly 1, the popup stops updating and destroys its
 * root after 0.5 seconds.
 */
using UnityEngine;

public class PopUp_ShopInfo : MyUIRoot
{
	#region Unity Interface

	void Update()
	{
		switch (_state)
		{
			case State.start:
			StartLoad();
			break;

			case State.loadScene:
			UpdateLoadScene();
			break;

			case State.readyGame:
			UpdateReadyGame();
			break;

			// This branch returns early, so when the state is none, the elapsed time and the
			// completion check are skipped.
			case State.none:
			return;
		}

		float progress = _loadSceneProgress + _readyGameProgress;
		_elapsedTime += Time.deltaTime;

		if (progress == 1.0f)
		{
			enabled = false;
			// Invoke calls Disable by name, so renaming that method would break this delayed call.
			Invoke("Disable", 0.5f);
		}
	}
	// 0.5초 뒤에 호출
	public void Disable()
	{
		Destroy(transform.root.gameObject);
	}
	#endregion

	#region Methods

	enum State
	{
		none,
		start,
		loadScene,
		readyGame,
	}

	void StartLoad()
	{
		MyApplication.Instance.LoadLevelAdditiveAsync(SceneName.ShopInfo, OnEndLoadScene, SetAsyncOperation);
		_state = State.loadScene;
	}

	void OnEndLoadScene()
	{
		_loadSceneProgress = _loadSceneRate;
		_state = State.readyGame;
	}
	void SetAsyncOperation(AsyncOperation asyncOperation)
	{
		_asyncOperation = asyncOperation;
	}

	
	void UpdateLoadScene()
	{
		if (_asyncOperation != null)
		{
			// Load progress is scaled by the rate, so with the default 0.5 a scene progress of 0.9
			// counts as 0.45 of the total.
			_loadSceneProgress = _asyncOperation.progress * _loadSceneRate;

			progressBar.RotateProgress();
			
		}
	}
	void UpdateReadyGame()
	{
		OnBtnDisableInvitePopUp();
		spriteOfbg.SetActive(false);
	}

	void OnBtnDisableInvitePopUp()
	{
		// Close deactivates the object and sets the state to none, so Update stops running until
		// Show is called again.
		Close();
	}

    public void Show()
    {
        gameObject.SetActive( true );
        spriteOfbg.SetActive(true);
        // 자신이 마시작하도록 한다
        _state = State.start;
    }

    public void Close()
    {
		
        gameObject.SetActive(false);
        _state = State.none;
		MyUIHeroStoreHeroListUnit.UnlockInput();
    }

	void Awake()
	{
		// The popup starts hidden, and Show must be called to activate it and start the load.
		gameObject.SetActive(false);
	}
	#endregion

	#region Inspector Settings
	
	[SerializeField] private string _progressTextFormat;
	[SerializeField] private GameObject spriteOfbg;
	[SerializeField] private ProgressBar progressBar;
	
	[SerializeField] private float _loadSceneRate = 0.5f;
	[SerializeField] private float _progressSpeed = 0.2f;

	#endregion

	#region Member Variables

	private AsyncOperation _asyncOperation;
	private float _elapsedTime;
	
	private bool isProgressThread = false;
	
	private float _loadSceneProgress;
	private float _readyGameProgress;
	private float _readyGameRate;

	private State _state = State.none;

	#endregion
}
