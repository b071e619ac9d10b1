using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// A run as the host plays it: the title's guest-play button, Loading, the RJSGame scene with its UI and tutorial scenes, the
/// map, the characters. Where there is no physics, the tests call the trigger callbacks the game's colliders would receive.
/// </summary>
[Collection("Engine")]
public class RunTests : IDisposable
{
	readonly List<string> _log = new List<string>();
	readonly StandInServer _server;
	readonly List<string> _scenes = new List<string>();

	public RunTests()
	{
		Engine.Reset();
		Engine.Log = _log.Add;
		_server = Program.Open();
		Engine.SceneLoaded += _scenes.Add;
	}

	public void Dispose()
	{
		_server.Dispose();
		Engine.Reset();
		Engine.Log = Console.WriteLine;
	}

	static void Frames(float seconds)
	{
		for (float t = 0f; t < seconds; t += Program.FrameTime) Engine.Step(Program.FrameTime);
	}

	static bool FramesUntil(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds; t += Program.FrameTime)
		{
			if (done()) return true;
			Engine.Step(Program.FrameTime);
		}
		return done();
	}

	/// <summary>Presses guest play on the title and runs frames until PlayGame plays; with the tutorials marked as seen, nothing pauses.</summary>
	PlayGame StartRun(bool tutorialsSeen = true)
	{
		Engine.Step(Program.FrameTime);
		if (tutorialsSeen)
			foreach (TutorialType type in Enum.GetValues(typeof(TutorialType))) SaveManager.SaveIsTutorialPlayed(type, true);
		Assert.True(SceneKit.Press("OnBtnGuestPlay"));
		Assert.True(FramesUntil(() => Play.Instance != null && Play.Instance.IsPlaying(), 30f), string.Join("\n", _log));
		return (PlayGame)Play.Instance;
	}

	static Character Current { get { return Play.Instance.PlayCharacterManager.CurrCharacter; } }

	static List<T> Placed<T>() where T : MyPoolObject
	{
		List<T> list = new List<T>();
		foreach (T o in Play.Instance.TileRoot.GetComponentsInChildren<T>()) if (o.IsEnabled) list.Add(o);
		return list;
	}

	static Collider Hitter(string layer)
	{
		GameObject go = new GameObject(layer);
		go.layer = LayerMask.NameToLayer(layer);
		return go.AddComponent<BoxCollider>();
	}

	static void Touch(Component receiver, Collider other) { receiver.SendMessage("OnTriggerEnter", other); }

	static CollisionDetector Detector(Character character) { return character.transform.Find("Collision").GetComponent<CollisionDetector>(); }

	[Fact]
	public void GuestPlayGoesFromTheTitleThroughTheRunToGameOverAndBackToTheTitle()
	{
		PlayGame play = StartRun(false);
		Assert.Equal(new[] { "Loading", "RJSGame", "InGameUI", "InGameTutorial" }, _scenes.GetRange(0, 4).ToArray());
		Assert.True(play.PlayDataController.IsGuestPlay);
		// The intro tutorial pauses the run until its continue button is pressed, then the control tutorial.
		Assert.True(MyUIInGameTutorial.Instance.GetIsShowTutorial());
		Assert.Equal(0f, Time.timeScale);
		for (int i = 0; i < 2; i++)
		{
			Frames(0.6f);
			Assert.True(SceneKit.Press("OnBtnContinue"));
		}
		Assert.False(MyUIInGameTutorial.Instance.GetIsShowTutorial());
		Assert.Equal(1f, Time.timeScale);

		Character agent = Current;
		Assert.Equal(play.PlayDataController.StartCharacterType, agent.InfoController.CharacterType);
		Assert.Equal(CharacterStateType.TagIn, agent.StateController.GetCurrCharacterStateType());
		float x = agent.transform.position.x, camera = play.MainCameraContainerTransform.position.x;
		Frames(0.2f);
		Assert.True(agent.transform.position.x > x && play.MainCameraContainerTransform.position.x > camera);

		// The jump button reaches the state controller through the Input stand-in and the in-game controller.
		Input.SetButton("Jump", true);
		Frames(0.1f);
		Input.SetButton("Jump", false);
		Assert.Equal(CharacterStateType.Normal1, agent.StateController.GetCurrCharacterStateType());

		// Ground is laid ahead of the camera, but nothing lands on it: the agent falls past CharacterFallDeathY.
		float ahead = 0f;
		foreach (MyPoolObject tile in Placed<MyPoolObject>()) ahead = Math.Max(ahead, tile.transform.position.x);
		Assert.True(ahead > play.MainCameraContainerTransform.position.x + 800f);
		Assert.True(FramesUntil(() => agent.StateController.GetCurrCharacterStateType() == CharacterStateType.DeathGameOver, 10f));
		Assert.True(agent.transform.position.y <= play.PlayDataController.CharacterFallDeathY);
		// The game-over roll tween ends in DieCharacter; guest play then starts the title again.
		Assert.True(FramesUntil(() => play.GetState() == PlayGame.State.gameover, 2f));
		Assert.True(FramesUntil(() => _scenes[_scenes.Count - 1] == "Init", 5f));
		Assert.True(PlayerPrefs.GetInt("IsTutorialPlayed_Intro") == 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MapGenerationPlacesThePatternsTilesAndCoins()
	{
		PlayGame play = StartRun();
		MyPattern first = play.MapGenerator.GetPatternAt(0f);
		Assert.Equal(0f, first.StartX);
		Assert.Equal(RunPrefabs.Columns * RunPrefabs.TileSize.x, first.EndX);
		Vector3 root = play.TileRoot.transform.position, size = RunPrefabs.TileSize;
		List<MyPoolObject> placed = Placed<MyPoolObject>();
		for (int layer = 0; layer < 2; layer++)
			foreach (TileSystemData tile in first.MyPatternData.GetPatternTileSystem(layer).TileSystemDatas)
			{
				string name = DataManager.GetTileObjectData(tile.GetID()).Name;
				Vector3 at = root + new Vector3(tile.X * size.x + size.x / 2, -tile.Y * size.y - size.y / 2, 0f);
				Assert.Contains(placed, o => o.name == name + "(Clone)" && Vector3.Distance(o.transform.position, at) < 0.01f);
			}
		// The five coins of the pattern form one coin group; ground follows on into the next pattern.
		List<CoinItem> coins = Placed<CoinItem>().FindAll(c => c.transform.position.x < first.EndX);
		Assert.Equal(5, coins.Count);
		Assert.True(coins.TrueForAll(c => c.GroupId == coins[0].GroupId && c.GroupId >= 0));
		Assert.Contains(placed, o => o.name == "Land(Clone)" && o.transform.position.x > first.EndX);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JumpAndAttackInputsChangeTheCharactersState()
	{
		StartRun();
		Character agent = Current;
		// Well above CharacterFallDeathY: with no ground it falls all the while.
		agent.transform.position = new Vector3(agent.transform.position.x, 300f, 0f);
		agent.MoveController.Init();
		agent.StateController.ReplaceState(CharacterStateType.Run);
		Input.SetButton("AttackBasic", true);
		Frames(0.05f);
		Input.SetButton("AttackBasic", false);
		Assert.True(agent.AttackController.IsAttacking);
		Assert.Equal(StateInputType.Attack, agent.StateController.CurrentAttackInputType);
		Assert.True(agent.AnimationController.AnimationObject.GetComponent<tk2dAnimatedSprite>().IsPlaying("attack"));
		Assert.True(FramesUntil(() => !agent.AttackController.IsAttacking, 1f));

		Input.SetButton("Jump", true);
		Frames(0.05f);
		Input.SetButton("Jump", false);
		Assert.Equal(CharacterStateType.Normal1, agent.StateController.GetCurrCharacterStateType());
		Assert.True(agent.MoveController.CurrSpeed > 0f);
		// A second press in the air takes the next jump of the chain.
		Frames(0.1f);
		Input.SetButton("Jump", true);
		Frames(0.05f);
		Input.SetButton("Jump", false);
		Assert.Equal(CharacterStateType.Normal2, agent.StateController.GetCurrCharacterStateType());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACoinTriggerAddsScoreAndACompleteGroupCounts()
	{
		PlayGame play = StartRun();
		List<CoinItem> coins = Placed<CoinItem>();
		int group = coins[0].GroupId;
		coins = coins.FindAll(c => c.GroupId == group);
		Collider character = Detector(Current).collider;
		foreach (CoinItem coin in coins) Touch(coin, character);
		Assert.Equal(coins.Count, (int)play.PlayInfo.Score);
		Assert.Equal(1, play.PlayInfo.CoinGroupObtainCount);
		Assert.Equal(coins.Count, play.GetResultCoin());
		Assert.True(coins.TrueForAll(c => !c.IsEnabled && !c.collider.enabled));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AMinionHitByAnAttackDiesAndAMinionHittingTheAgentEndsTheRun()
	{
		PlayGame play = StartRun();
		Character agent = Current;
		Minion minion = play.PoolManager.GetObject("Minion").GetComponent<Minion>();
		play.TileRoot.AddChild(minion);
		minion.transform.position = agent.transform.position + new Vector3(100f, 0f, 0f);
		minion.Enable();
		Frames(0.05f);
		Assert.Contains(minion.StateController.GetCurrMinionStateType(), new[] { MinionStateType.patrol, MinionStateType.detect });
		Touch(minion.transform.Find("Body"), Hitter(Common.LayerNameAttack));
		Assert.Equal(MinionStateType.beAttackedDeath, minion.StateController.GetCurrMinionStateType());
		Assert.Equal(1, play.PlayInfo.MinionDeathCount);
		Assert.Equal(2, Placed<CoinItem>().FindAll(c => c.name == "CoinS(Clone)" && c.IsForceMagnetic).Count);

		Minion other = play.PoolManager.GetObject("Minion").GetComponent<Minion>();
		other.Enable();
		agent.ConditionController.RemoveCondition(ConditionType.Invincible);
		Touch(Detector(agent), other.transform.Find("Body").collider);
		Assert.Equal(CharacterStateType.DeathGameOver, agent.StateController.GetCurrCharacterStateType());
		Assert.True(play.PlayInfo.IsBeAttackedByMinion);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnInvincibleItemMakesTheCharacterIgnoreAnObstacle()
	{
		PlayGame play = StartRun();
		Character agent = Current;
		// High up, so that it is still falling when the item's time is over.
		agent.transform.position = new Vector3(agent.transform.position.x, 1000f, 0f);
		agent.ConditionController.RemoveCondition(ConditionType.Invincible);
		InvincibleItem item = play.PoolManager.GetObject("Invincible").GetComponent<InvincibleItem>();
		RunPrefabs.Set(item, "_conditionDuration", 0.5f);
		item.Enable();
		Touch(Detector(agent), item.collider);
		Touch(item, Detector(agent).collider);
		Assert.True(play.ConditionController.IsInvincible());
		Assert.Equal(1, play.PlayInfo.ContentsScoreInvincibleCount);
		Assert.False(item.IsEnabled);
		CharacterStateType state = agent.StateController.GetCurrCharacterStateType();
		Collider obstacle = Hitter(Common.LayerNameObs);
		Touch(Detector(agent), obstacle);
		Assert.Equal(state, agent.StateController.GetCurrCharacterStateType());
		// After the item's duration the condition ends and an obstacle is deadly again.
		Assert.True(FramesUntil(() => !play.ConditionController.IsInvincible(), 1f));
		agent.ConditionController.RemoveCondition(ConditionType.Invincible);
		agent.StateController.ReplaceState(CharacterStateType.Run);
		Touch(Detector(agent), obstacle);
		Assert.Equal(CharacterStateType.DeathGameOver, agent.StateController.GetCurrCharacterStateType());
		Assert.False(play.PlayInfo.IsBeAttackedByMinion);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHeroTagsOutWhenItsTimeLimitRunsOut()
	{
		PlayGame play = StartRun();
		CharacterType agent = Current.InfoController.CharacterType;
		Character hulk = play.PlayCharacterManager.GetCharacter(CharacterType.Hulk);
		RunPrefabs.Set(hulk.TimeLimitController, "_timeLimit", 1f);
		play.ChangeCharacter(CharacterType.Hulk);
		Assert.Same(hulk, Current);
		Assert.Equal(CharacterStateType.TagIn, hulk.StateController.GetCurrCharacterStateType());
		Assert.True(FramesUntil(() => hulk.StateController.GetCurrCharacterStateType() == CharacterStateType.TagOutTimeOut, 3f));
		Assert.Equal(agent, Current.InfoController.CharacterType);
		Assert.Equal(CharacterStateType.TagIn, Current.StateController.GetCurrCharacterStateType());
		// The hero leaves behind the camera and is disabled.
		Assert.True(FramesUntil(() => !hulk.StateController.IsEnabled, 3f));
		Assert.Empty(Engine.Exceptions);
	}
}
