// The developer's test scenes, each named after its script (dotnet run --project host -- --test ProtocolTest): the script with the
// objects and values its serialized fields name; art is blank. OnGUI buttons are pressed by typed lines (gui <label>). Frames go at
// the player's pace; a few times a second the host prints what the scene shows (as a screen would) when it has changed, and it quits
// a second after stdin ends.
using System;
using System.Linq;
using Holoville.HOTween;
using Rotorz.Tile;
using SmoothMoves;
using UnityEngine;

public static class TestScenes
{
	// Each scene: its name, its builder, and what it shows on screen (null: only its log).
	static readonly (string name, Action build, Func<string> shown)[] s_scenes =
	{
		("ProtocolTest", ProtocolTest, null),
		("GatchaTest", GatchaTest, () => "reels: " + Shown<MyUIGatchaUnit>(u => SceneKit.Get<UISprite>(u, "_iconSprite").spriteName + " " + SceneKit.Get<Animation>(u, "anim").GetComponent<UISprite>().spriteName)),
		("CommonPopupTest", CommonPopupTest, () => "shown: " + Shown<MyUIRoot>(p => p is PopupManager ? null : p is CommonPopup ? Common((CommonPopup)p) : p.name)),
		("EffectTest", EffectTest, () => Shown<Character>(c => c.name + Playing(c.GetComponentsInChildren<tk2dAnimatedSprite>()))),
		("MyPoolManagerTest", MyPoolManagerTest, () => "taken: " + Shown<MyPoolObject>(o => o.GroupName)),
		("TimeTest", () => SceneKit.New<TimeTest>(), null),
		("SmoothMovesTest", SmoothMovesTest, () => Shown<BoneAnimation>(b => b.name + string.Concat(b.mAnimationClips.Where(c => b.IsPlaying(c.animationName)).Select(c => " playing " + c.animationName)))),
		("HOTweenTest", HOTweenTest, () => Shown<HOTweenTest>(t => "at " + t.transform.localPosition)),
		("HOTweenTest2", HOTweenTest2, () => Shown<HOTweenTest2>(t => "target at " + SceneKit.Get<GameObject>(t, "_target").transform.localPosition)),
		("tk2dTest", tk2dTest, () => Shown<tk2dAnimatedSprite>(s => s.name + Playing(new[] { s }))),
		("tk2dColorControllerTest", tk2dColorControllerTest, () => Shown<tk2dAnimatedSprite>(s => "colour " + s.color)),
		("TestInputChangeCharacter", TestInputChangeCharacter, null),
		("AchievementTestObject", AchievementTestObject, null),
		("DataManagerTest", DataManagerTest, null),
		("MapGeneratorTest", MapGeneratorTest, null),
		("ParticleTest", ParticleTest, () => Shown<ParticleEmitter>(e => "particle sizes " + string.Join(" ", e.particles.Select(p => p.size)))),
		("RenderTextureTest", RenderTextureTest, () => Shown<Camera>(c => c.name + (c.targetTexture == null ? " renders to the screen" : " renders into the texture on " + Shown<Renderer>(r => r.material.mainTexture == c.targetTexture ? r.name : null)))),
		("RotorzTest", RotorzTest, null),
		("StringMapParamTest", () => SceneKit.New<StringMapParamTest>(), null),
		("TileSystemTest", TileSystemTest, () => Shown<TileSystem>(t => t.rows + "x" + t.columns + " tiles, painted at " + Painted(t))),
	};

	// Game time between looks at what a scene shows.
	const float ShowEvery = 0.2f;

	public static string[] Names { get { return s_scenes.Select(s => s.name).ToArray(); } }

	public static void Register()
	{
		foreach ((string name, Action build, Func<string> shown) scene in s_scenes) SceneKit.Scene(scene.name, scene.build);
		string last = null;
		float sinceShown = ShowEvery, sinceEnd = 0f;
		Program.Frame += delegate(string scene)
		{
			if (Program.Test == null) return;
			Program.AtPlayersPace = true;
			Func<string> shown = s_scenes.First(s => s.name == Program.Test).shown;
			if (shown != null && (sinceShown += Program.FrameTime) >= ShowEvery)
			{
				string now = shown();
				if (now != last) Console.WriteLine("== " + now);
				last = now;
				sinceShown = 0f;
			}
			if (PlayerInput.Ended && (sinceEnd += Program.FrameTime) >= 1f) Application.Quit();
		};
	}

	/// <summary>What the active objects of type T show (null: nothing), joined.</summary>
	static string Shown<T>(Func<T, string> show) where T : Component
	{
		return string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Select(show).Where(shown => shown != null));
	}

	static string Common(CommonPopup popup)
	{
		UILabel[] buttons = new[] { SceneKit.Get<UILabel>(popup, "_oneButtonLabel") }.Concat(SceneKit.Get<UILabel[]>(popup, "_twoButtonLabels"))
			.Concat(SceneKit.Get<UILabel[]>(popup, "_threeButtonLabels")).ToArray();
		return popup.name + " " + SceneKit.Get<UILabel>(popup, "_titleLabel").text + ": " + SceneKit.Get<UILabel>(popup, "_contentsLabel").text
			+ string.Concat(buttons.Where(l => l.text != "").Select(l => " [" + l.text + "]"));
	}

	static string Playing(tk2dAnimatedSprite[] sprites)
	{
		return string.Concat(from s in sprites from c in s.clips where s.IsPlaying(c.name) select " playing " + c.name);
	}

	static string Painted(TileSystem tiles)
	{
		return string.Join(" ", from row in Enumerable.Range(0, tiles.rows) from column in Enumerable.Range(0, tiles.columns)
			where tiles.GetTile(row, column) != null select "(" + row + "," + column + ")" + tiles.GetTile(row, column).brush.name);
	}

	/// <summary>The protocol panel: its network manager is the one on MyApplication, which talks to the server stand-in.</summary>
	static void ProtocolTest()
	{
		SceneKit.Set(SceneKit.New<ProtocolTest>(), "_networkManager", MyApplication.Instance.NetworkManager);
	}

	/// <summary>Three gatcha reels (as the hero store's) on one pool; the pool groups are the hero store's gatcha item prefabs.</summary>
	static void GatchaTest()
	{
		GatchaTest test = SceneKit.New<GatchaTest>();
		MyPoolManager pools = SceneKit.New<MyPoolManager>(test);
		MyUIGatchaUnit[] units = new MyUIGatchaUnit[3];
		for (int i = 0; i < units.Length; i++)
		{
			units[i] = SceneKit.Blanks(SceneKit.New<MyUIGatchaUnit>(test, "GatchaUnit" + i), 9);
			RunPrefabs.Set(units[i], "_itemOrder", (GatchaType[])Enum.GetValues(typeof(GatchaType)), "_gatchaIconSpriteNameTextFormat", "Gacha_{0}", "_noneGatchaIconSpriteName", "Gacha_none");
			SceneKit.Get<Animation>(units[i], "anim").gameObject.AddComponent<UISprite>();
		}
		RunPrefabs.Set(test, "_myPoolManager", pools, "_uiGatchaUnits", units);
	}

	/// <summary>A common popup with three buttons (the player clicks CommonPopup.OnBtn1..3), and the PopUp scene's popup manager for the gatcha popup.</summary>
	static void CommonPopupTest()
	{
		CommonPopupTest test = SceneKit.New<CommonPopupTest>();
		CommonPopup popup = SceneKit.New<CommonPopup>(test);
		foreach (string button in new[] { "OnBtn1", "OnBtn2", "OnBtn3" }) SceneKit.Button(popup, button);
		SceneKit.Blanks(popup, 0, ("_minSizes", 3), ("_buttonsPanels", 3), ("_twoButtonLabels", 2), ("_threeButtonLabels", 3));
		RunPrefabs.Set(test, "_commonPopup", popup, "_title", "Title", "_contents", "Contents", "_buttonNames", new[] { "Yes", "No", "Later" });
		Scenes.PopUp();
	}

	/// <summary>
	/// A character (the run's, each carrying a blank "Hit" sprite effect), on which the panel plays that effect; the panel swaps
	/// it for the types listed. Effects play through the play's camera container (Play.Instance).
	/// </summary>
	static void EffectTest()
	{
		MyPoolManager pools = SceneKit.New<MyPoolManager>();
		Play(pools);
		Character character = CharacterFactory.Build(CharacterType.NickFury);
		RunPrefabs.Set(SceneKit.New<EffectTest>(), "_effectNames", new[] { "Hit" }, "_poolManager", pools,
			"_characterTypes", new[] { CharacterType.NickFury, CharacterType.Hulk, CharacterType.IronMan }, "_character", character);
	}

	/// <summary>The play that in-game objects ask for (Play.Instance): its camera container, pool, common effects, play data and (no) characters.</summary>
	static Play Play(MyPoolManager pools, MapGenerator map = null)
	{
		CommonEffectController effects = SceneKit.New<CommonEffectController>();
		RunPrefabs.Set(effects, "_effectDataController", RunPrefabs.Effects(effects.gameObject), "_gameObjectEffectUnits", new GameObjectEffectUnit[0]);
		return RunPrefabs.Set(SceneKit.New<Play>(), "_mainCameraContainertransform", SceneKit.New<Transform>(null, "MainCameraContainer"), "_poolManager", pools,
			"_effectController", effects, "_mapGenerator", map, "_playDataController", RunPrefabs.Set(SceneKit.New<PlayDataController>(), "_playHeroDatas", new PlayHeroData[0]),
			"_playCharacterManager", SceneKit.New<PlayCharacterManager>());
	}

	/// <summary>The path manager names the run's tile folder; the three groups are three of its prefabs, which ask the play for their settings.</summary>
	static void MyPoolManagerTest()
	{
		PathManagerForTiles();
		MyPoolManager pools = SceneKit.New<MyPoolManager>();
		Play(pools);
		RunPrefabs.Set(SceneKit.New<MyPoolManagerTest>(), "_poolManager", pools, "_group1Name", "Land", "_group2Name", "CoinB", "_group3Name", "Invincible");
	}

	static void PathManagerForTiles()
	{
		RunPrefabs.Set(SceneKit.New<PathManager>(), "_commonResourcePaths", new string[0], "_tilePaths", new[] { RunPrefabs.PoolPath });
	}

	static void SmoothMovesTest()
	{
		BoneAnimation bones = SceneKit.New<BoneAnimation>(null, "Bones");
		bones.mAnimationClips = new[] { new AnimationClipSM_Lite { animationName = "idle", loop = true }, new AnimationClipSM_Lite { animationName = "attack", length = 0.5f } };
		RunPrefabs.Set(SceneKit.New<SmoothMovesTest>(), "_boneAnimation", bones, "_animName", "attack");
	}

	static void HOTweenTest()
	{
		RunPrefabs.Set(SceneKit.New<HOTweenTest>(), "_pos", new Vector3(100f, 50f, 0f), "_time", 1f, "_easeType", EaseType.EaseOutQuad);
	}

	static void HOTweenTest2()
	{
		RunPrefabs.Set(SceneKit.New<HOTweenTest2>(), "_target", SceneKit.Obj("Target"));
	}

	static void tk2dTest()
	{
		tk2dAnimatedSprite sprite = SceneKit.New<tk2dAnimatedSprite>(null, "Coin");
		sprite.clips.Add(new tk2dAnimatedSprite.Clip { name = "CoinG_idle", loop = true });
		sprite.clips.Add(new tk2dAnimatedSprite.Clip { name = "CoinG_pop", frameCount = 6, fps = 12f });
		RunPrefabs.Set(SceneKit.New<tk2dTest>(), "_animatedSprite", sprite);
	}

	static void tk2dColorControllerTest()
	{
		tk2dColorController controller = SceneKit.New<tk2dColorController>();
		RunPrefabs.Set(controller, "_animationSprite", SceneKit.New<tk2dAnimatedSprite>(controller, "Sprite"));
		RunPrefabs.Set(SceneKit.New<tk2dColorControllerTest>(), "_controller", controller, "_color", new Color(1f, 0f, 0f, 1f), "_inDuration", 0.5f,
			"_inEaseType", EaseType.Linear, "_delay", 0.5f, "_outDuration", 0.5f, "_outEaseType", EaseType.Linear);
	}

	/// <summary>The run's game scene with the hero-change panel on it, after the Init scene's singletons that the run's end asks for.</summary>
	static void TestInputChangeCharacter()
	{
		Scenes.InitSingletons();
		RunScenes.Game<PlayGame, MapGeneratorByMap2>();
		SceneKit.New<TestInputChangeCharacter>();
	}

	/// <summary>The object's 1 x 1 box is in the middle of the main camera's view (click 640 360); a click on it shows the achievements.</summary>
	static void AchievementTestObject()
	{
		SceneKit.New<Camera>(null, "MainCamera").tag = "MainCamera";
		SceneKit.Blanks(SceneKit.New<AchievementManager>());
		AchievementTestObject button = SceneKit.New<AchievementTestObject>();
		button.gameObject.AddComponent<BoxCollider>();
		button.eClickCommand = global::AchievementTestObject.EClickCommand.kShowAchievements;
	}

	static void DataManagerTest()
	{
		RunPrefabs.Set(SceneKit.New<DataManagerTest>(), "_ID1", CharacterType.CaptainAmerica, "_ID2", AchievementManager.AchievementType.Distance);
	}

	/// <summary>A tile system with a few tiles painted (scene data), and the run's map generator.</summary>
	static void MapGeneratorTest()
	{
		RunPrefabs.Set(SceneKit.New<MapGeneratorTest>(), "_mapGenerator", SceneKit.New<MapGeneratorByMap2>(), "_tileSystem", Tiles());
	}

	static TileSystem Tiles()
	{
		TileSystem tiles = SceneKit.New<TileSystem>();
		tiles.rows = 2;
		tiles.columns = 3;
		foreach ((int row, int column, string brush) tile in new[] { (1, 0, "Land"), (1, 1, "Land"), (0, 2, "CoinB") })
			tiles.SetTileFrom(tile.row, tile.column, new TileData { brush = new Brush { name = tile.brush, DisplayName = tile.brush + " brush" } });
		return tiles;
	}

	/// <summary>An emitter scaled 2 along z, with three live particles (an emitter that has emitted).</summary>
	static void ParticleTest()
	{
		ParticleEmitter emitter = SceneKit.New<ParticleEmitter>();
		emitter.transform.localScale = new Vector3(1f, 1f, 2f);
		emitter.particles = new[] { new Particle { size = 1f }, new Particle { size = 0.5f }, new Particle { size = 1f } };
		RunPrefabs.Set(SceneKit.New<ParticleTest>(), "_particleEmitter", emitter);
	}

	static void RenderTextureTest()
	{
		RenderTextureTest test = SceneKit.New<RenderTextureTest>();
		Camera[] cameras = SceneKit.Blanks<Camera>(test, "Camera", 2);
		Renderer[] renderers = SceneKit.Blanks<Renderer>(test, "Screen", 2);
		foreach (Renderer renderer in renderers) renderer.material = new Material((Material)null);
		RunPrefabs.Set(test, "_cameras", cameras, "_renderers", renderers);
	}

	/// <summary>The first map generator (MapGeneratorByMap) with two tile generators for the pattern layers, and the play it asks for the camera.</summary>
	static void RotorzTest()
	{
		PathManagerForTiles();
		MyPoolManager pools = SceneKit.New<MyPoolManager>();
		MapGeneratorByMap map = SceneKit.New<MapGeneratorByMap>();
		Transform cameras = Play(pools, map).MainCameraContainerTransform;
		TileGenerator[] layers = { SceneKit.New<TileGenerator>(map, "Ground"), SceneKit.New<TileGenerator>(map, "Items") };
		foreach (TileGenerator layer in layers)
			RunPrefabs.Set(layer, "_myPoolManager", pools, "_tileRoot", map.transform, "_generateTerm", 0.1f, "_generateColumnPerStep", 4, "_generateX", 800f, "_destroyX", -400f,
				"_mainCameraContainerTransform", cameras);
		RunPrefabs.Set(map, "_myPoolManager", pools, "_patternDataPath", RunPrefabs.PatternPath, "_tileGenerators", layers, "_preColumnCount", 8, "_generateTerm", 1f,
			"_sectionHeroTypes", new[] { HeroType.jump, HeroType.smash, HeroType.fly, HeroType.jump }, "_tempJumpCharacterTypes", new[] { CharacterType.CaptainAmerica },
			"_tempSmashCharacterTypes", new[] { CharacterType.Hulk }, "_tempFlyCharacterTypes", new[] { CharacterType.IronMan }, "_poolManagerInitNumber", 5);
		RunPrefabs.Set(SceneKit.New<RotorzTest>(), "_mapGenerator", map, "_myPatternDatas", new MyPatternData[0], "_tileGenerators", layers);
	}

	static void TileSystemTest()
	{
		RunPrefabs.Set(SceneKit.New<TileSystemTest>(), "_tileSystem", Tiles());
	}
}
