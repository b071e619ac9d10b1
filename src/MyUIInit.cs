/*
 * Runs the startup screen. Awake initializes platform, network and application singletons. Start
 * resets time scale and local event data, starts the purchase controller, then picks the first
 * frame from the application's start state. Each frame Update requires a network connection, then
 * runs the handler for m_eInit. The ValraRen frame waits m_fCITime and switches to the game title,
 * the clause frame advances once its button is pressed, and the title frame runs one social login
 * that ends by loading the Logo scene. A guest-play button removes stored deck and gacha entries
 * and loads the Loading scene.
 */
using UnityEngine;

public class MyUIInit : MonoBehaviour
{
	public enum E_Init
	{
		None,
		Marvel,
		ValraRen,
		Clause,
		GameTitle
	}

	public enum E_BG
	{
		Marvel,
		ValraRen,
		Clause,
		GameTitle
	}

	[SerializeField]
	private Camera m_MainCamera;

	[SerializeField]
	private GameObject[] m_Background;

	[SerializeField]
	private GameObject[] m_ClauseTitles;

	[SerializeField]
	private GameObject[] m_GameTitles;

	[SerializeField]
	private GameObject _ONBtn;

	[SerializeField]
	private float m_fCITime = 2f;

	[SerializeField]
	private GuestPlayDataController _guestPlayDataController;

	private bool CheckFlag;

	private E_Init m_eInit = E_Init.Marvel;

	private E_BG m_eBG;

	private float m_fUpdateTime;

	private LatchState _socialLoginLatch;

	private bool RequestURL;

	private void Awake()
	{
		// Fixes the main camera aspect at 16:9 regardless of screen shape.
		m_MainCamera.aspect = 16f / 9f;
		AndroidMng.Instance().Initialize();
		NetworkMain.Instance().Initialize();
		UIKeyEventController.Instance();
		MyApplication.Instance.Initialize();
	}

	private void Start()
	{
		Time.timeScale = 1f;
		// The timer starts at 0.5, so the first ValraRen frame ends 0.5 s early. With m_fCITime 2,
		// the title appears after 1.5 s of accumulated frame time.
		m_fUpdateTime = 0.5f;
		MyApplication.Instance.UserInfoManager.GetGameEventInfo().Clear_LocalData();
		// A failure here is logged and startup continues.
		try
		{
			Assets.Scripts.InApp.AbstractPurchaseController.Instance.Init();
		}
		catch (System.Exception exception)
		{
			Debug.Log(string.Format("Problem starting purchase controller: {0}", exception));
		}
		Crittersism.Init();
		StartUrbanAirship();
		SetStartInitState();
	}

	private void StartUrbanAirship()
	{
	}

	private void ReceiveCFailUrl()
	{
		Debug.Log("ReceiveCFailURL");
		Application.Quit();
	}

	/// <summary>
	/// A first start (Logo) and a restart (UnityCI) both begin at the CI splash; any other state
	/// leaves m_eInit at Marvel, which Update has no branch for, so the screen does not advance.
	/// </summary>
	private void SetStartInitState()
	{
		switch (MyApplication.Instance.StartInitState)
		{
		case E_StartInitState.UnityCI:
		case E_StartInitState.Logo:
			SetBackground(E_BG.ValraRen);
			SetInitFrame(E_Init.ValraRen);
			break;
		default:
			Debug.Log(string.Format("Unknown init state: {0}", MyApplication.Instance.StartInitState));
			break;
		}
	}

	public void SetInitFrame(E_Init eInitFrame)
	{
		Debug.Log(string.Format("SetInitFrame({0})", eInitFrame));
		m_eInit = eInitFrame;
	}

	/// <summary>
	/// Deactivates every background except the index equal to eBGState's value, so the enum order
	/// must match m_Background, which needs at least 4 entries. Clause has no case, so its index
	/// keeps whatever state it had. For GameTitle, widths 2048 or 1024 select title 0 (title 1 in
	/// Russian); other widths select 2 (3 in Russian). Title objects are never deactivated here.
	/// </summary>
	public void SetBackground(E_BG eBGState)
	{
		m_eBG = eBGState;
		for (int i = 0; i < m_Background.Length; i++)
		{
			if (i != (int)eBGState)
			{
				m_Background[i].SetActive(false);
			}
		}
		switch (m_eBG)
		{
		case E_BG.Marvel:
			m_Background[0].SetActive(true);
			break;
		case E_BG.ValraRen:
			m_Background[1].SetActive(true);
			break;
		case E_BG.GameTitle:
			if (LanguageSettings.Instance.getLanguage() == "Russian")
			{
				if (Screen.width == 2048 || Screen.width == 1024)
				{
					m_GameTitles[1].SetActive(true);
				}
				else
				{
					m_GameTitles[3].SetActive(true);
				}
			}
			else if (Screen.width == 2048 || Screen.width == 1024)
			{
				m_GameTitles[0].SetActive(true);
			}
			else
			{
				m_GameTitles[2].SetActive(true);
			}
			m_Background[3].SetActive(true);
			break;
		}
	}

	private bool CheckNetwork()
	{
		bool result = MyApplication.Instance.NetworkManager.CheckNetworkConnectState();
		if (!result)
		{
			// The popup is shown once while its flag is set. Returning false makes Update skip the
			// rest of the frame.
			if (!PopupNetworkError.bNetworkErrorPopup)
			{
				PopupNetworkError.ShowNetworkErrorPopup();
			}
			return false;
		}
		return true;
	}

	private void Update()
	{
		if (!CheckNetwork())
		{
			return;
		}
		Crittersism.Update();
		if (!MyApplication.Instance.NetworkManager.CheckNetworkConnectState())
		{
			return;
		}
		// None and Marvel have no case, so in those states the screen does not advance.
		switch (m_eInit)
		{
		case E_Init.ValraRen:
			UpdateValraRenCI();
			break;
		case E_Init.Clause:
			UpdateClause();
			break;
		case E_Init.GameTitle:
			UpdateGameTitleCI();
			break;
		}
	}

	private void UpdateMarvelCI()
	{
		// Waits m_fCITime plus 2.5 seconds of frame time, then resets the timer and moves to the
		// ValraRen frame and background.
		m_fUpdateTime += Time.deltaTime;
		if (m_fUpdateTime >= m_fCITime + 2.5f)
		{
			m_fUpdateTime = 0f;
			SetInitFrame(E_Init.ValraRen);
			SetBackground(E_BG.ValraRen);
		}
	}

	private void UpdateValraRenCI()
	{
		// FirstStart is cleared every frame while this frame is active. The timer is not reset on
		// switching, and the title frame does not read it.
		AndroidMng.Instance().FirstStart = false;
		m_fUpdateTime += Time.deltaTime;
		if (m_fUpdateTime >= m_fCITime)
		{
			ShowGameTitleCI();
		}
	}

	private void OnBtnGuestPlay()
	{
		// Walks every stored deck, removes its "Deck_" plus hero type entry from InfoManager if
		// present, then removes gacha entries, sets the guest flag, writes guest data and loads
		// Loading. Each deck must yield at most Common.DeckSlotNumber heroes, or the array write
		// throws.
		System.Collections.IEnumerator deckInfoDicEnumerator = MyApplication.Instance.UserInfoManager.GetUserInfo().DeckListInfo.GetDeckInfoDicEnumerator();
		while (deckInfoDicEnumerator.MoveNext())
		{
			System.Collections.Generic.KeyValuePair<HeroType, DeckInfo> keyValuePair = (System.Collections.Generic.KeyValuePair<HeroType, DeckInfo>)deckInfoDicEnumerator.Current;
			System.Collections.IEnumerator heroesEnumerator = keyValuePair.Value.GetHeroesEnumerator();
			CharacterType[] characterTypes = new CharacterType[Common.DeckSlotNumber];
			int num = 0;
			while (heroesEnumerator.MoveNext())
			{
				CharacterType characterType = CharacterType.none;
				if ((int)heroesEnumerator.Current > 0)
				{
					characterType = (CharacterType)(int)heroesEnumerator.Current;
				}
				Debug.Log(characterType);
				characterTypes[num++] = characterType;
			}
			DeckInfo deckInfo = new DeckInfo(keyValuePair.Key, characterTypes);
			Debug.Log("Deck_" + keyValuePair.Key + " : " + MyApplication.Instance.InfoManager.ContainsKey("Deck_" + keyValuePair.Key));
			if (MyApplication.Instance.InfoManager.ContainsKey("Deck_" + keyValuePair.Key))
			{
				MyApplication.Instance.InfoManager.RemoveInfo("Deck_" + keyValuePair.Key);
			}
		}
		DeleteInfoGatchaData();
		MyApplication.Instance.InfoManager.SetInfo(Common.InfoKeyIsGuestPlay, true);
		_guestPlayDataController.SetToInfoManager();
		MyApplication.Instance.LoadLevel(SceneName.Loading);
	}

	private void DeleteInfoGatchaData()
	{
		MyUIHeroListInfoForStore myUIHeroListInfoForStore = MyApplication.Instance.UserInfoManager.GetUserInfo().MyUIHeroListInfoForStore;
		System.Collections.IEnumerator heroCharacterInfoDicEnumerator = myUIHeroListInfoForStore.GetHeroCharacterInfoDicEnumerator();
		while (heroCharacterInfoDicEnumerator.MoveNext())
		{
			System.Collections.Generic.KeyValuePair<CharacterType, HeroCharacterInfo> keyValuePair = (System.Collections.Generic.KeyValuePair<CharacterType, HeroCharacterInfo>)heroCharacterInfoDicEnumerator.Current;
			HeroCharacterInfo value = keyValuePair.Value;
			// Agent, NickFury and MariaHill keep their entries; every other hero's HeroID plus
			// "_Gatcha" entry is removed.
			if (value.HeroID != CharacterType.Agent && value.HeroID != CharacterType.NickFury && value.HeroID != CharacterType.MariaHill)
			{
				DeleteParserOfGatchaInfo(value);
			}
		}
	}

	private void DeleteParserOfGatchaInfo(HeroCharacterInfo _info)
	{
		PlayHeroData playHeroData = new PlayHeroData();
		Debug.Log(_info.HeroID + " PData.TrialCount : " + playHeroData.TrialCount);
		MyApplication.Instance.InfoManager.RemoveInfo(_info.HeroID + "_Gatcha");
	}

	private void OnBtnCheckClause()
	{
		bool value = true;
		bool value2 = true;
		// Both locals are always true, so every press sets CheckFlag.
		if (value && value2)
		{
			CheckFlag = true;
		}
	}

	private void UpdateClause()
	{
		// Once set, CheckFlag stays set, but the frame moves to GameTitle, so this runs for a
		// single frame. It stores Clause as 1.
		if (CheckFlag)
		{
			SaveManager.SetInt("Clause", 1);
			SetInitFrame(E_Init.GameTitle);
			SetBackground(E_BG.GameTitle);
		}
	}

	private void ShowGameTitleCI()
	{
		SetInitFrame(E_Init.GameTitle);
		SetBackground(E_BG.GameTitle);
	}

	private void UpdateGameTitleCI()
	{
		// The coroutine receives the latch by value, so its assignments do not reach
		// _socialLoginLatch, which stays Executing; the login attempt therefore starts once.
		if (LatchState.Idle == _socialLoginLatch)
		{
			_socialLoginLatch = LatchState.Executing;
			StartCoroutine(AttemptStartupSocialLogin(_socialLoginLatch));
		}
	}

	private System.Collections.IEnumerator AttemptStartupSocialLogin(LatchState latch)
	{
		// With a stored Facebook token, friend info is requested from the login callback; without
		// one, it is requested at once. yield break ends the coroutine on its first step.
		if (AndroidMng.Instance().HasFacebookAccessToken())
		{
			AndroidMng.Instance().LoginSocial(delegate
			{
				latch = LatchState.Idle;
				UpdateSocialFriendInfo();
			});
		}
		else
		{
			Debug.Log("No stored Facebook token, proceeding to guest login.");
			latch = LatchState.Idle;
			UpdateSocialFriendInfo();
		}
		yield break;
	}

	private void UpdateSocialFriendInfo()
	{
		Debug.Log("UpdateSocialFriendInfo");
		// SetLogoScene is passed as the completion callback, so the Logo scene loads after friend
		// info is set.
		MyApplication.Instance.UserInfoManager.SetSocialFriendInfo(SetLogoScene);
	}

	private void SetFrame(E_Init eInitState)
	{
		m_eInit = eInitState;
	}

	private void SetLogoScene()
	{
		MyApplication.Instance.LoadLevel(SceneName.Logo);
	}

	private void OnGUI()
	{
	}

	public void OnApplicationPause(bool pause)
	{
		if (m_eInit <= E_Init.GameTitle)
		{
		}
	}
}
