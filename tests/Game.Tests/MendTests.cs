/*
 * Builds small pieces of the game by hand from its own components (heroes, the in-game Play, an
 * obstacle, the help popup, the log manager), fills their private fields by reflection, steps the
 * engine and asserts on what the game code did. The constructor clears the engine, sends its log
 * into _log and registers factories for the MyApplication and AudioController prefabs, so game
 * code that loads them gets objects built here. The MyApplication factory reads _appLogMask and
 * _hideDebug only when the prefab is built, so a test that changes them must do so before its
 * first use of MyApplication.Instance. xUnit makes a new instance for each test, and the "Engine"
 * collection keeps these tests from running in parallel with the other engine tests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SmoothMoves;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs that the mends made to compile the game reach (one-argument PlayEffect, PlayAnimation and
/// RunAttack, CharacterType where HeroType stood, IBoomerangController, the help pages' panel), and
/// rules the jobs rest on (gatcha grade names, the log mask), through the game's own classes.
/// </summary>
[Collection("Engine")]
public class MendTests : IDisposable
{
	/// <summary>
	/// Every line the engine logs during one test; the log-mask test keeps only the lines that
	/// start with "log ".
	/// </summary>
	readonly List<string> _log = new List<string>();
	/// <summary>
	/// Read by the MyApplication factory when the prefab is built, not when it is registered; 0
	/// unless a test sets it before then.
	/// </summary>
	int _appLogMask;
	/// <summary>
	/// True unless a test clears it before MyApplication is first built, as the log-mask test does.
	/// </summary>
	bool _hideDebug = true;

	public MendTests()
	{
		Engine.Reset();
		// Engine log lines go into this test's own list rather than the console.
		Engine.Log = _log.Add;
		// Any Debug.Log in the game's code goes through MyApplication.Instance.
		Engine.RegisterPrefab("Misc/MyApplication", delegate()
		{
			GameObject go = new GameObject("MyApplication");
			MyApplication app = go.AddComponent<MyApplication>();
			// Points at the AudioController prefab registered just below, so MyApplication can
			// load it from the same engine.
			Set(app, "_audioControllerPath", "Misc/AudioController");
			// The lambda reads the fields when it runs, so the values in force at first build are
			// the ones the app gets.
			Set(app, "_logLevelMask", _appLogMask);
			Set(app, "_hideDebug", _hideDebug);
			return go;
		});
		Engine.RegisterPrefab("Misc/AudioController", delegate()
		{
			GameObject go = new GameObject("AudioController");
			go.AddComponent<AudioController>();
			return go;
		});
	}

	public void Dispose()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Walks the runtime type and each base type in turn, because Type.GetField does not return
	/// private fields declared on a base class. DeclaredOnly keeps each step to one class, so a
	/// derived field of the same name is found before a base one. A misspelled or missing field
	/// throws MissingFieldException, so a wrong name fails the test at once.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>
	/// Steps fixed 0.02 s frames until the total reaches seconds; Run(0.6f) is about 30 steps, and
	/// float rounding in the sum can add one.
	/// </summary>
	static void Run(float seconds)
	{
		for (float t = 0f; t < seconds; t += 0.02f)
			Engine.Step(0.02f);
	}

	/// <summary>An effect list holding one GameObject effect that copies asset; Unity never leaves a serialized array null.</summary>
	static EffectDataController EffectData(GameObject go, string name, string assetName)
	{
		// Starts the effect list with no units of any kind before one unit is set.
		EffectDataController data = go.AddComponent<EffectDataController>();
		// Only non-public instance array fields are filled, each with an empty array of its own
		// element type.
		foreach (FieldInfo f in typeof(EffectDataController).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			if (f.FieldType.IsArray) f.SetValue(data, Array.CreateInstance(f.FieldType.GetElementType(), 0));
		GameObjectEffectUnit unit = new GameObjectEffectUnit();
		Set(unit, "_name", name);
		// The asset is a fresh object named assetName; the tests later find its copy by that name
		// plus "(Clone)", such as "ShieldProjectile(Clone)".
		Set(unit, "_gameObjectAsset", new GameObject(assetName));
		// Replaces the empty unit array set above with the single named unit.
		Set(data, "_gameObjectEffectUnits", new GameObjectEffectUnit[] { unit });
		return data;
	}

	/// <summary>
	/// A hero as its prefab holds it, with the parts these jobs reach. Character.Awake would Init every
	/// part, so the hero's own object stays inactive (its sprite too) and the parts live on an object of
	/// their own, each Init-ed with the hero as owner.
	/// </summary>
	static Character BuildHero(CharacterType type, bool captainAmerica = false)
	{
		GameObject body = new GameObject(type.ToString());
		body.SetActive(false);
		Character hero = body.AddComponent<Character>();
		// The sprite sits on the body, which becomes the animation controller's AnimationObject
		// below; Sprite() reads clips back from it.
		body.AddComponent<tk2dAnimatedSprite>();

		GameObject parts = new GameObject(type + "Parts");
		parts.SetActive(false);
		// The Captain America info controller is what the boomerang test reads IsArmed from.
		InfoController info = captainAmerica ? parts.AddComponent<InfoControllerCaptainAmerica>() : parts.AddComponent<InfoController>();
		Set(info, "_characterType", type);
		EffectController effects = parts.AddComponent<EffectController>();
		// The "Shield" unit with its "ShieldProjectile" asset is the one the projectile attack
		// test names.
		Set(effects, "_effectDataController", EffectData(parts, "Shield", "ShieldProjectile"));
		AnimationController2DToolkit animation = parts.AddComponent<AnimationController2DToolkit>();
		Set(animation, "_AnimationObject", body);
		MoveController move = parts.AddComponent<MoveController>();
		Set(move, "_characterController", body.AddComponent<CharacterController>());
		Set(hero, "_infoController", info);
		Set(hero, "_effectController", effects);
		Set(hero, "_animationController", animation);
		Set(hero, "_moveController", move);
		Set(hero, "_conditionController", parts.AddComponent<ConditionController>());
		// The parts object is switched on only once every reference above is set.
		parts.SetActive(true);

		foreach (AController part in new AController[] { info, effects, animation, move })
		{
			// Init is given the hero as owner before Enable, for each part in this order.
			part.Init(hero);
			part.Enable();
		}
		return hero;
	}

	/// <summary>The in-game scene's Play with its character manager, effects and camera container; current is the running hero.</summary>
	static Play BuildPlay(Character current)
	{
		GameObject go = new GameObject("Play");
		// Kept inactive while its fields are set; it is switched on only once the current hero is
		// in place.
		go.SetActive(false);
		Play play = go.AddComponent<Play>();
		PlayCharacterManager characters = go.AddComponent<PlayCharacterManager>();
		CommonEffectController effects = go.AddComponent<CommonEffectController>();
		// The "Obstacle_Explodes" unit makes "Explosion" copies, which the obstacle test finds as
		// "Explosion(Clone)".
		Set(effects, "_effectDataController", EffectData(go, "Obstacle_Explodes", "Explosion"));
		// The common controller's own unit list is set to an empty array so it is not null.
		Set(effects, "_gameObjectEffectUnits", new GameObjectEffectUnit[0]);
		Set(play, "_playCharacterManager", characters);
		Set(play, "_effectController", effects);
		Set(play, "_poolManager", go.AddComponent<MyPoolManager>());
		Set(play, "_mainCameraContainertransform", new GameObject("MainCameraContainer").transform);
		SetCurrent(play, current);
		go.SetActive(true);
		return play;
	}

	/// <summary>
	/// Makes hero the manager's current character and stores it in the private character dictionary
	/// under its CharacterType; a later hero of the same type replaces the earlier entry. Used both
	/// while building Play and to switch heroes mid-test.
	/// </summary>
	static void SetCurrent(Play play, Character hero)
	{
		PlayCharacterManager characters = play.PlayCharacterManager;
		Set(characters, "_currCharacter", hero);
		Dictionary<CharacterType, Character> all = (Dictionary<CharacterType, Character>)typeof(PlayCharacterManager)
			.GetField("_characterDic", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(characters);
		all[hero.InfoController.CharacterType] = hero;
	}

	static tk2dAnimatedSprite Sprite(Character hero)
	{
		// The animation object is the hero's body, where BuildHero put the tk2dAnimatedSprite.
		return hero.AnimationController.AnimationObject.GetComponent<tk2dAnimatedSprite>();
	}

	[Fact]
	public void ASpecialAttackBlowsUpAnObstacleAndPlaysItsExplosionAtTheHero()
	{
		Character hero = BuildHero(CharacterType.Thor);
		// The hero is placed away from the origin so the explosion's position shows it was put at
		// the hero.
		hero.transform.position = new Vector3(12f, 3f, 0f);
		BuildPlay(hero);
		GameObject go = new GameObject("Obstacle");
		Obstacle obstacle = go.AddComponent<Obstacle>();
		obstacle.Enable();
		GameObject attack = new GameObject("SpecialAttack");
		// Only the layer marks this collider as a special attack; it has no other setup.
		attack.layer = LayerMask.NameToLayer(Common.LayerNameSpecialAttack);

		// SendMessage calls the obstacle's trigger handler directly with the collider, with no
		// physics step.
		go.SendMessage("OnTriggerEnter", attack.AddComponent<BoxCollider>());
		Assert.False(obstacle.IsEnabled);
		// The explosion is looked for only after one 0.02 s step.
		Engine.Step(0.02f);

		GameObject explosion = GameObject.Find("Explosion(Clone)");
		Assert.NotNull(explosion);
		Assert.Equal(hero.transform.position, explosion.transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnAttackWithoutEndCallbackPlaysTheHerosClipAndProjectileThenEnds()
	{
		Character hero = BuildHero(CharacterType.CaptainAmerica);
		BuildPlay(hero);
		ProjectilesAttackController attack = hero.EffectController.gameObject.AddComponent<ProjectilesAttackController>();
		// Cool time 0.3 s and duration 0.5 s: Run(0.6f) goes past the 0.5 s so the attack has
		// ended, and CurrCoolTime is then asserted to equal the 0.3 set here.
		Set(attack, "_attackCoolTime", 0.3f);
		Set(attack, "_attackDuration", 0.5f);
		Set(attack, "_attackProjectileEffectUnitNames", new string[] { "Shield" });
		Set(hero, "_attackController", attack);
		attack.Init(hero);
		attack.Enable();

		attack.RunAttack();
		Assert.True(attack.IsAttacking);
		// "attack" maps to the hero's own clip in CharacterAnimationMap.
		Assert.True(Sprite(hero).IsPlaying("Captain_attack"));
		Assert.True(hero.EffectController.HasEffect("Shield"));
		// HasEffect is already true after RunAttack, but the projectile copy is looked for only
		// after this update.
		hero.EffectController.MyUpdate();
		Assert.NotNull(GameObject.Find("ShieldProjectile(Clone)"));

		Run(0.6f);
		Assert.False(attack.IsAttacking);
		Assert.Equal(0.3f, attack.CurrCoolTime);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASmoothMovesEffectPlaysItsOwnBoneAnimationAndEndsOnItsEndTrigger()
	{
		Character hero = BuildHero(CharacterType.Thor);
		BuildPlay(hero);
		GameObject asset = new GameObject("LokiBones");
		asset.AddComponent<Renderer>();
		BoneAnimation bones = asset.AddComponent<BoneAnimation>();
		AnimationClipSM_Lite clip = new AnimationClipSM_Lite();
		clip.animationName = "Loki";
		// The clip lasts 0.5 s and its "End" trigger fires at 0.4 s, so Run(0.6f) passes the
		// trigger.
		clip.length = 0.5f;
		UserTriggerEvent end = new UserTriggerEvent();
		end.tag = "End";
		end.animationName = "Loki";
		end.time = 0.4f;
		clip.userTriggers.Add(end);
		bones.mAnimationClips = new AnimationClipSM_Lite[] { clip };
		SmoothMovesEffectUnit unit = new SmoothMovesEffectUnit();
		Set(unit, "_name", "LokiEvent");
		Set(unit, "_boneAnimationAsset", bones);

		GameObject go = new GameObject("LokiEffects");
		go.SetActive(false);
		EffectDataController data = EffectData(go, "Shield", "ShieldProjectile");
		Set(data, "_smoothMovesEffectUnits", new SmoothMovesEffectUnit[] { unit });
		EffectController effects = go.AddComponent<EffectController>();
		Set(effects, "_effectDataController", data);
		go.SetActive(true);
		effects.Init(hero);
		effects.Enable();

		// Init made the unit's own bone animation, hidden until it plays.
		BoneAnimation played = GameObject.Find("LokiBones(Clone)").GetComponent<BoneAnimation>();
		// The copy's renderer is off after Init, before anything plays.
		Assert.False(played.renderer.enabled);

		effects.PlayEffect("LokiEvent");
		effects.MyUpdate();
		Assert.True(played.IsPlaying("Loki"));
		Assert.True(played.renderer.enabled);
		// Only the copy plays; the source asset's bone animation stays still.
		Assert.False(bones.isPlaying);

		// The "End" trigger hides it again, and the effect is over.
		Run(0.6f);
		effects.MyUpdate();
		Assert.False(played.renderer.enabled);
		Assert.False(effects.HasEffect("LokiEvent"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ObstacleSAAbsorbsAHitWithAFullGaugeExceptForHulk()
	{
		Character captain = BuildHero(CharacterType.CaptainAmerica);
		Play play = BuildPlay(captain);
		// The condition goes onto the captain, and Play's ConditionController is then asked, so it
		// reaches the current hero's conditions.
		captain.ConditionController.AddCondition(new ConditionObstacleSA());
		play.PlayInfo.SpecialAttackGauge = 1f;
		// With a full gauge of 1 the hit is absorbed: the result is ObstacleSA and the gauge drops
		// to 0.
		Assert.Equal(ConditionType.ObstacleSA, play.ConditionController.BeAttacked());
		Assert.Equal(0f, play.PlayInfo.SpecialAttackGauge);

		Character hulk = BuildHero(CharacterType.Hulk);
		hulk.ConditionController.AddCondition(new ConditionObstacleSA());
		// Hulk becomes the current hero, so the same call now answers none and the full gauge of 1
		// is left as it was.
		SetCurrent(play, hulk);
		play.PlayInfo.SpecialAttackGauge = 1f;
		Assert.Equal(ConditionType.none, play.ConditionController.BeAttacked());
		Assert.Equal(1f, play.PlayInfo.SpecialAttackGauge);
	}

	[Fact]
	public void TheSpecialAttackButtonStaysHiddenForBabyAndShowsForAHeroWithAFullGauge()
	{
		// Baby is current with a full gauge, yet after 0.3 s of frames the button is still hidden.
		Play play = BuildPlay(BuildHero(CharacterType.Baby));
		play.PlayInfo.SpecialAttackGauge = 1f;
		GameObject go = new GameObject("InGameController");
		go.SetActive(false);
		MyUIInGameController controller = go.AddComponent<MyUIInGameController>();
		MyUIPanelController button = go.AddComponent<MyUIPanelController>();
		Set(button, "_panel", go.AddComponent<UIPanel>());
		Set(controller, "_specialAttackButtonPanelController", button);
		// The controller is switched on only after its button panel is set.
		go.SetActive(true);

		Run(0.3f);
		Assert.False(button.IsEnabled());
		// After the switch to Thor, 0.3 s of frames are enough for the button to show.
		SetCurrent(play, BuildHero(CharacterType.Thor));
		Run(0.3f);
		Assert.True(button.IsEnabled());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CaptainAmericasBoomerangFliesOutComesBackAndRearmsHim()
	{
		Character captain = BuildHero(CharacterType.CaptainAmerica, true);
		BuildPlay(captain);
		GameObject go = new GameObject("Boomerang");
		go.SetActive(false);
		BoomerangProjectile boomerang = go.AddComponent<BoomerangProjectile>();
		Set(boomerang, "_ownerCharacterType", CharacterType.CaptainAmerica);
		// Flies 4 units out in 0.2 s, then homes back at speed 20 with acceleration 10.
		Set(boomerang, "_distance", 4f);
		Set(boomerang, "_moveDuration", 0.2f);
		Set(boomerang, "_homingSpeed", 20f);
		Set(boomerang, "_homingSpeedAccel", 10f);
		go.SetActive(true);

		boomerang.Enable();
		Assert.False(captain.InfoController.IsArmed);
		// After the 0.2 s outward leg he is still unarmed and the boomerang is past x = 3 on its
		// way to 4.
		Run(0.2f);
		Assert.False(captain.InfoController.IsArmed);
		Assert.True(go.transform.localPosition.x > 3f);

		// Within 0.5 s more it is back: he is armed again, the boomerang is disabled and sits at
		// the origin, where the captain stands since his position is never set.
		Run(0.5f);
		Assert.True(captain.InfoController.IsArmed);
		Assert.False(boomerang.IsEnabled);
		Assert.Equal(Vector3.zero, go.transform.position);
		// In the air (no physics lands him) he catches it with the jump clip.
		Assert.True(Sprite(captain).IsPlaying("Captain_Attack2Jump"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HelpPagesTurnBy800AndTheGatchaHelpOpensOnItsPage()
	{
		GameObject go = new GameObject("HelpPopup");
		go.SetActive(false);
		GMPageControll dots = go.AddComponent<GMPageControll>();
		dots.preDot = new GameObject("Dot");
		dots.preDotON = new GameObject("DotOn");
		dots.porsitionDummy = new GameObject("Dots");
		HelpPopup help = go.AddComponent<HelpPopup>();
		GameObject pages = new GameObject("Pages");
		for (int i = 1; i <= 3; i++)
		{
			GameObject page = new GameObject("page" + i);
			page.transform.parent = pages.transform;
			// Three pages with only the first active, matching the pageCount of 3 set below.
			page.SetActive(i == 1);
		}
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<MySpringPanel>();
		GameObject pop = new GameObject("PopHelp");
		Set(help, "_PopHelp", pop);
		Set(help, "_PagePanel", pages);
		Set(help, "pageCount", 3);
		Set(help, "m_UIdraggablePanel", panel.AddComponent<UIMyDraggablePanelForHelp>());
		go.SetActive(true);
		// PopHelp was created active; switching on the popup hides it.
		Assert.False(pop.activeSelf);

		// One page to the right moves the panel by 800 to x = -800 and swaps the active page from
		// page1 to page2.
		go.SendMessage("NavigateRight");
		Assert.Equal(-800f, panel.transform.localPosition.x);
		Assert.True(pages.transform.FindChild("page2").gameObject.activeSelf);
		Assert.False(pages.transform.FindChild("page1").gameObject.activeSelf);

		// What the gatcha unit's help button does.
		HelpPopup.Instance.NavigateTo(HelpID.Gatcha);
		// The gatcha help is the first page: the panel returns to x = 0, page1 is active again,
		// the first dot is a DotOn copy and PopHelp is shown.
		HelpPopup.Instance.ShowHelp();
		Assert.Equal(0f, panel.transform.localPosition.x);
		Assert.True(pages.transform.FindChild("page1").gameObject.activeSelf);
		Assert.False(pages.transform.FindChild("page2").gameObject.activeSelf);
		Assert.Equal("DotOn(Clone)", dots.m_DotList[0].name);
		Assert.True(pop.activeSelf);
	}

	[Fact]
	public void GatchaGradesFromTheTableScoreByTheirNames()
	{
		// Loads the data tables before any grade row is read.
		DataManager.Init();
		for (int i = 1; i <= 5; i++)
		{
			// For each of rows 1 to 5 the first grade's name scores the row number and the
			// second's two more; row 3 gives 3 and 5.
			GatchaGradeData grades = DataManager.GetGatchaGradeData(i);
			Assert.Equal(i, Common.GatchaPoint(grades.Gatcha1GradeType.ToString()));
			Assert.Equal(i + 2, Common.GatchaPoint(grades.Gatcha2GradeType.ToString()));
		}
		// An empty slot scores nothing.
		Assert.Equal(0, Common.GatchaPoint(GatchaGradeType.none.ToString()));
	}

	[Fact]
	public void TheAppsEverythingLogMaskLetsEachLevelThroughAndALevelMaskOnlyItsOwn()
	{
		// Both are set before MyApplication.Instance first builds the prefab, so the factory
		// passes an all-bits mask and visible debug output.
		_appLogMask = -1;
		_hideDebug = false;
		Assert.NotNull(MyApplication.Instance);
		foreach (LogLevel level in Enum.GetValues(typeof(LogLevel)))
			LogManager.Log(level, "log " + level);
		// With every bit set, each level's line comes through, in the order the levels are logged.
		Assert.Equal(new string[] { "log essential", "log normal", "log temp" }, _log.FindAll(l => l.StartsWith("log ")));

		// Cleared so the next check sees only lines logged after the new mask.
		_log.Clear();
		// A mask of the normal level alone lets only normal lines through.
		LogManager.Init((int)LogLevel.normal, true, true, true);
		foreach (LogLevel level in Enum.GetValues(typeof(LogLevel)))
			LogManager.Log(level, "log " + level);
		Assert.Equal(new string[] { "log normal" }, _log.FindAll(l => l.StartsWith("log ")));
	}
}
