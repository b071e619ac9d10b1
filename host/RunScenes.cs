// The host's scenes for a run (Loading, RJSGame, InGameUI, InGameTutorial, InGamePausePopUp, Result) with their root scripts and the scene objects the code looks up; art is blank.
// With --guest the host presses the title's guest-play button and the tutorials' continue button as a player would, and lines typed on stdin press the in-game buttons (PlayerInput).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RunScenes
{
	public const string PauseEndKey = "InGamePausePopUpEndDel";
	/// <summary>The pause popup's quit prompt (StringMap 6506, "Quit the game?").</summary>
	public const int QuitStringId = 6506;
	/// <summary>The relay deck the run's sections are drawn from, one hero for each of the first map level's four sections.</summary>
	public static readonly CharacterType[] RelayDeck = { CharacterType.Hulk, CharacterType.IronMan, CharacterType.CaptainAmerica, CharacterType.BlackWidow };

	public static void Register()
	{
		RunPrefabs.Register();
		SceneKit.Scene("Loading", delegate()
		{
			MyUILoading loading = SceneKit.Blanks(SceneKit.New<MyUILoading>(), 1);
			RunPrefabs.Set(loading, "_progressTextFormat", "{0}");
		});
		SceneKit.Scene("RJSGame", () => Game<PlayGame, MapGeneratorByMap2>());
		// The hero try-out (PopUp_ShopInfo): the game scene, whose objects go with PlayShopInfo when it ends, on the hero's shop pattern, and its info overlay.
		SceneKit.Scene("ShopInfo", delegate()
		{
			PlayShopInfo play = RunPrefabs.Set(Game<PlayShopInfo, MapGeneratorBySelected2>(), "_characterTypeInfoKey", "ShopInfoCharacterType", "_onEndDelInfoKey", "ShopInfoOnEndDel",
				"_isPurchaseInfoKey", "ShopBuyHero");
			foreach (GameObject root in SceneKit.Roots()) if (root != play.gameObject) root.transform.parent = play.transform;
		});
		SceneKit.Scene("Character_info", delegate()
		{
			MyUIShopInfo info = SceneKit.New<MyUIShopInfo>();
			MyUIRoot[] tabs = { SceneKit.New<MyUIRoot>(info, "ShowInfo"), SceneKit.New<MyUIRoot>(info, "HideInfo") };
			foreach (MyUIRoot tab in tabs) SceneKit.Obj("SpriteSelector", tab);
			RunPrefabs.Set(info, "_showInfoButtonUI", tabs[0], "_hideInfoButtonUI", tabs[1], "_gameObjectsForDestroy", new[] { info.gameObject });
			SceneKit.Blanks(info, 2, ("_myUIRootsForHide", 1));
			foreach (string handler in new[] { "OnBtnShowInfo", "OnBtnHideInfo", "OnBtnClose" }) SceneKit.Button(info, handler);
		});
		SceneKit.Scene("InGameUI", delegate()
		{
			MyUIInGame ui = SceneKit.New<MyUIInGame>();
			MyUIInGameSpecialAttackInfo special = SceneKit.New<MyUIInGameSpecialAttackInfo>(ui);
			RunPrefabs.Set(special, "_TextOfProgressSprite", new[] { "SPECIAL_ATTACK", "SPECIAL_ATTACK_READY" }, "_heroIconSpriteNameTextFormat", "Icon_{0}",
				"_shieldIconSpriteNameTextFormat", "Icon_Shield_{0}", "TextOfSpriteFormatHero", "Hero_", "TextOfSpriteFormatShield", "Shield_", "DelayTime", 0.5f,
				"_timeLimitSliderBGEnableTweener", SceneKit.New<TweenColor>(special), "_timeLimitSliderBGDisableTweener", SceneKit.New<TweenColor>(special));
			MyUIInGameScoreInfo score = SceneKit.New<MyUIInGameScoreInfo>(ui);
			RunPrefabs.Set(score, "_Label_DistanceInfo", SceneKit.Blanks<UILabel>(score, "Distance", 6), "_GoldTextFormat", "{0}", "_bounsTextFormat", "+{0}%", "_DistanceTextFormat", "{0}");
			RunPrefabs.Set(ui, "_pausePopupEndDelInfoKeyName", PauseEndKey, "m_InGameSAPInfo", SceneKit.Blanks(special), "m_InGameScoreInfo", SceneKit.Blanks(score));
			SceneKit.Blanks(ui, 2);
			// A slot for each shop item, and the objects the hero try-out's end takes away.
			MyUIInGameShopItemSlot[] slots = SceneKit.Blanks<MyUIInGameShopItemSlot>(ui.ShopItemInfo, "ItemSlot", Enum.GetValues(typeof(ItemType)).Length - 1);
			for (int i = 0; i < slots.Length; i++) SceneKit.Set(slots[i], "_itemType", (ItemType)(i + 1));
			RunPrefabs.Set(ui.ShopItemInfo, "_itemSlots", slots);
			// A slot for each gacha ability a hero may hold (none and None are one value).
			MyUIInGameGachaItemSlot[] gachaSlots = SceneKit.Blanks<MyUIInGameGachaItemSlot>(ui.GatchaItemInfo, "GachaSlot", Enum.GetValues(typeof(GatchaType)).Length - 2);
			foreach (MyUIInGameGachaItemSlot slot in gachaSlots) SceneKit.Set(slot, "_spriteNameTextFormat", "Gacha_{0}");
			RunPrefabs.Set(ui.GatchaItemInfo, "_itemSlots", gachaSlots);
			RunPrefabs.Set(ui, "_gameObjectsForDestroy", new[] { ui.gameObject });
			RunPrefabs.Set(ui.Controller, "_jumpButtonDownMessage", "OnBtnJumpDown", "_jumpButtonStayMessage", "OnBtnJumpStay", "_jumpButtonUpMessage", "OnBtnJumpUp",
				"_attackButtonMessage", "OnBtnAttack", "_specialAttackButtonMessage", "OnBtnSpecialAttack");
			ui.Controller.MessageTarget = ui.gameObject;
			SceneKit.New<MyUIInGameKeyboardMouse>(ui)._controller = ui.Controller;
			SceneKit.Button(ui, "OnBtnPause");
		});
		SceneKit.Scene("InGameTutorial", delegate()
		{
			MyUIInGameTutorial tutorial = SceneKit.New<MyUIInGameTutorial>();
			UIButtonMessage proceed = SceneKit.Button(tutorial, "OnBtnContinue");
			proceed.gameObject.AddComponent<BoxCollider>();
			RunPrefabs.Set(tutorial, "_assetPath", RunPrefabs.TutorialPath, "_continueButtonMessage", proceed, "_continueButtonCollider", proceed.collider);
			SceneKit.Blanks(tutorial, 1);
		});
		SceneKit.Scene("InGamePausePopUp", delegate()
		{
			InGamePopUpPause pause = SceneKit.New<InGamePopUpPause>();
			RunPrefabs.Set(pause, "_onEndDelInfoKey", PauseEndKey, "_popupOKCancelAsset", Scenes.Popup(typeof(Popup_OK_Cancel)).GetComponent<Popup_OK_Cancel>(), "_quitPopupStringMapId", QuitStringId);
			SceneKit.Blanks(pause, 1);
			SceneKit.Button(pause, "Resume");
		});
		SceneKit.Scene("Result", delegate()
		{
			RunPrefabs.Set(SceneKit.Blanks(SceneKit.New<MyUIResult>(), 2), "_totalScoreTextFormat", "{0}", "_myBestScoreTextFormat", "{0}", "_obtainedCoinTextFormat", "{0}",
				"_obtainedGoldTextFormat", "{0}", "_distanceTextFormat", "{0} m", "_summonHeroScoreTextFormat", "{0}", "_summonHeroScoreFormulaTextFormat", "x{0}", "_passScoreTextFormat", "{0}",
				"_passGetCoinPerTextFormat", "{0}%");
			MyUIInGamePopupManager popups = SceneKit.New<MyUIInGamePopupManager>();
			RunPrefabs.Set(popups, "prefab_MyUIPopup_OK", Scenes.Popup(typeof(Popup_Ok)), "prefab_MyUIPopup_DAILYMISSION", Scenes.Popup(typeof(MyUIPopup_DailyMission)),
				"prefab_MyUIPopup_EVENT_REVIEW", Scenes.Popup(typeof(Popup_Event_Review)), "prefab_MyUIPopup_EVENT_REVIEW_NODATE", Scenes.Popup(typeof(Popup_Event_Review_NoDateTime)),
				"prefab_MyUIPopup_EVENT_REVIEW_RESULT", Scenes.Popup(typeof(Popup_Event_Review_Result)), "prefab_MyUIPopup_EVENT_DISTANCE", Scenes.Popup(typeof(Popup_Event_PlayDistance)),
				"prefab_MyUIPopup_HERO", Scenes.Popup(typeof(MyUIPopup_Hero)), "prefab_MyUIPopup_HIGHRECORD", Scenes.Popup(typeof(MyUIPopup_HighRecord)), "prefab_MyUIPopup_RATEME", Scenes.Popup(typeof(MyUIPopup_RateMe)));
			SceneKit.Blanks(popups, 1);
		});
		Engine.SceneLoaded += delegate(string name) { if (name == "Init") GuestData(UnityEngine.Object.FindObjectOfType<GuestPlayDataController>()); };
		bool pressed = false;
		Program.Frame += delegate(string scene)
		{
			if (!Program.Guest) return;
			if (!pressed && scene == "Init") pressed = SceneKit.Press("OnBtnGuestPlay");
			if (MyUIInGameTutorial.Instance != null && MyUIInGameTutorial.Instance.GetIsShowTutorial()) SceneKit.Press("OnBtnContinue");
		};
		Dictionary<string, string> shown = new Dictionary<string, string>();
		Play shownPlay = null;
		Program.Frame += delegate(string scene)
		{
			if (Play.Instance == null || !Program.Paced) return;
			// A run goes at the player's pace (a frame of game time takes as long on the clock), so that keys typed meet it; each change
			// of the tutorial shown, character or state, score and combo, item condition, special gauge (ready when the HUD shows its button), minion state and obstacle place is shown, as the game holds them.
			Program.AtPlayersPace = true;
			if (shownPlay != Play.Instance) shown.Clear();
			shownPlay = Play.Instance;
			MyUIInGameTutorial tutorial = MyUIInGameTutorial.Instance;
			if (tutorial != null) Show(shown, "tutorial ", tutorial.GetIsShowTutorial() ? SceneKit.Get<UIPanel>(tutorial, "_currentPanel").name : "none");
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
			if (character == null) return;
			Show(shown, "", character.InfoController.CharacterType + " " + character.StateController.GetCurrCharacterStateType(), " at " + character.transform.position);
			Show(shown, "score ", Play.Instance.PlayInfo.Score + " combo " + Play.Instance.PlayInfo.CoinGroupComboCount);
			Show(shown, "invincible ", Play.Instance.ConditionController.IsInvincible());
			Show(shown, "magnetic ", Play.Instance.ConditionController.IsMagnetic());
			bool ready = MyUIInGame.instance != null && SceneKit.Get<MyUIPanelController>(MyUIInGame.instance.Controller, "_specialAttackButtonPanelController").IsEnabled();
			Show(shown, "special gauge ", Play.Instance.PlayInfo.SpecialAttackGauge + (ready ? " ready" : ""));
			foreach (Minion minion in Play.Instance.TileRoot.GetComponentsInChildren<Minion>())
				if (minion.IsEnabled) Show(shown, "minion " + minion.GetInstanceID() + " ", minion.StateController.GetCurrMinionStateType(), " at " + minion.transform.position);
			foreach (Obstacle obstacle in Play.Instance.TileRoot.GetComponentsInChildren<Obstacle>())
				if (obstacle.IsEnabled) Show(shown, "obstacle " + obstacle.GetInstanceID() + " at ", obstacle.transform.position);
		};
	}

	/// <summary>Prints "== what value" when the value differs from the one last shown for what.</summary>
	static void Show(Dictionary<string, string> shown, string what, object value, string where = "")
	{
		string now = value.ToString();
		if (shown.TryGetValue(what, out string last) && last == now) return;
		shown[what] = now;
		Console.WriteLine("== " + what + now + where);
	}

	/// <summary>The Init scene's guest-play settings (inspector data): no upgrades or items, no hero gatcha.</summary>
	public static void GuestData(GuestPlayDataController guest)
	{
		if (guest != null) RunPrefabs.Set(guest, "_playHeroDatas", new PlayHeroData[0]);
	}

	static MyPoolManager.PathData Path(string path, int count)
	{
		return RunPrefabs.Data<MyPoolManager.PathData>("_path", path, "_initCount", count, "_releaseMode", MyPoolManager.PathData.ObjReleaseMode.disable);
	}

	/// <summary>A game scene: the Play and what it is wired to, the camera container, the pools, the map generator and backgrounds.</summary>
	public static TPlay Game<TPlay, TMap>() where TPlay : Play where TMap : MapGenerator
	{
		TPlay play = SceneKit.New<TPlay>();
		Transform cameras = SceneKit.New<Transform>(null, "MainCameraContainer");
		CharacterCameraLinker linker = cameras.gameObject.AddComponent<CharacterCameraLinker>();
		SceneKit.New<Camera>(cameras, "MainCamera").tag = "MainCamera";
		MyPoolManager pools = SceneKit.New<MyPoolManager>();
		// Enough of each piece in its pool that one returned (a coin picked up) is not handed out again before TileRoot, which
		// goes through the pieces in the order they were laid, has passed it.
		RunPrefabs.Set(pools, "_pathDatas", new[] { Path(RunPrefabs.PoolPath, 30) });
		TileRoot tiles = SceneKit.New<TileRoot>();
		tiles.transform.position = new Vector3(0f, 240f, 0f);
		RunPrefabs.Set(tiles, "_compareTransform", cameras, "_myPoolManager", pools);
		List<PlayHeroData> heroes = new List<PlayHeroData>();
		foreach (CharacterType type in Enum.GetValues(typeof(CharacterType)))
			if (RunPrefabs.Playable(type)) heroes.Add(RunPrefabs.Data<PlayHeroData>("_characterType", type));
		List<RelayDeckUnit> deck = new List<RelayDeckUnit>();
		foreach (CharacterType type in RelayDeck) deck.Add(new RelayDeckUnit { _characterType = type });
		// 250 px a metre, for the wide patterns (RunPrefabs.Columns): Wasp Wing's 50 m (Item.txt) fly over the first map level.
		PlayDataController data = RunPrefabs.Set(SceneKit.New<PlayDataController>(), "_playHeroDatas", heroes.ToArray(), "_relayDeck", deck, "_startCharacterType", CharacterType.NickFury,
			"_characterStartPos", new Vector3(200f, 0f, 0f), "_characterFallDeathY", -400f, "_characterGetLeftBehindX", -300f, "_chaseCameraSpeed", new Vector3(300f, 0f, 0f),
			"_pixelPerMeter", 250, "_SAGaugeHero", 0.5f, "_mostCoinDuration", 5f, "_inGameButtonShowDuration", 1f, "_waspWingSpeedRate", 2f, "_runDeathSpeedRate", 2f);
		CommonEffectController effects = SceneKit.New<CommonEffectController>();
		RunPrefabs.Set(effects, "_effectDataController", RunPrefabs.Effects(effects.gameObject), "_gameObjectEffectUnits", new GameObjectEffectUnit[0]);
		TMap map = SceneKit.New<TMap>();
		TileGenerator2 ground = SceneKit.New<TileGenerator2>(map, "Ground");
		CoinTileGenerator2 items = SceneKit.New<CoinTileGenerator2>(map, "Items");
		// The host's patterns are run through in a few seconds (RunPrefabs.Columns), so the generator looks every half second for whether to load more.
		RunPrefabs.Set(map, "_patternDataPath", RunPrefabs.PatternPath, "_loadMapTerm", 0.5f, "_myPoolManager", pools, "_sectionNumbers", new[] { 4, 4, 4, 4, 4 }, "_tileGenerators", new[] { ground, items },
			"_mainCameraContainerTransform", cameras, "_tileRoot", tiles);
		// The background changes where the map generator lays a pattern's first column (1000 ahead of the camera, MapGeneratorByMap2._generateX),
		// which is past the patterns it drops when it loads more.
		MapBackgroundManager backgrounds = RunPrefabs.Set(SceneKit.New<MapBackgroundManager>(), "_mainCameraContainerTransform", cameras, "_mapChangePosX", 1040f,
			"_mapBGResourcePath", RunPrefabs.BackgroundPath);
		RunPrefabs.Set(play, "_playCharacterManager", SceneKit.New<PlayCharacterManager>(), "_mainCameraContainertransform", cameras, "_poolManager", pools, "_tileRoot", tiles,
			"_playDataController", data, "_effectController", effects, "_mapGenerator", map, "_characterCameraLinker", linker, "_mapBackgroundManager", backgrounds);
		return play;
	}
}
