using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A run as the host plays it: the title's guest-play button, Loading, the RJSGame scene with its UI and tutorial scenes, the
/// map, the characters. Keys are typed as a player types them; landing, pickups and hits are the engine stand-in's contacts.
/// </summary>
[Collection("Engine")]
public class RunTests : IDisposable
{
	readonly HostSession _game = new HostSession();
	readonly List<string> _scenes = new List<string>();

	public RunTests() { Engine.SceneLoaded += _scenes.Add; }

	public void Dispose() { _game.Dispose(); }

	/// <summary>Presses guest play on the title and runs frames until PlayGame plays; with the tutorials marked as seen, nothing pauses.</summary>
	PlayGame StartRun(bool tutorialsSeen = true)
	{
		HostSession.Step();
		if (tutorialsSeen)
			foreach (TutorialType type in Enum.GetValues(typeof(TutorialType))) SaveManager.SaveIsTutorialPlayed(type, true);
		Assert.True(SceneKit.Press("OnBtnGuestPlay"));
		Assert.True(_game.Until(() => Play.Instance != null && Play.Instance.IsPlaying(), 30f), string.Join("\n", _game.Log));
		return (PlayGame)Play.Instance;
	}

	static Character Current { get { return Play.Instance.PlayCharacterManager.CurrCharacter; } }

	static List<T> Placed<T>() where T : MyPoolObject
	{
		List<T> list = new List<T>();
		foreach (T o in Play.Instance.TileRoot.GetComponentsInChildren<T>()) if (o.IsEnabled) list.Add(o);
		return list;
	}

	/// <summary>The nearest placed T ahead of the character, or null.</summary>
	internal static T Ahead<T>() where T : MyPoolObject
	{
		List<T> ahead = Placed<T>().FindAll(o => o.transform.position.x > Current.transform.position.x);
		ahead.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
		return ahead.Count > 0 ? ahead[0] : null;
	}

	bool Running(Character character) { return character.StateController.GetCurrCharacterStateType() == CharacterStateType.Run && character.MoveController.IsLanded(); }

	/// <summary>Types the line when the thing is within distance ahead of the character.</summary>
	void TypeAt(string line, Component thing, float distance)
	{
		Assert.True(_game.Until(() => thing.transform.position.x - Current.transform.position.x <= distance, 60f));
		_game.Type(line);
	}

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
			_game.Frames(0.6f);
			Assert.True(SceneKit.Press("OnBtnContinue"));
		}
		Assert.False(MyUIInGameTutorial.Instance.GetIsShowTutorial());
		Assert.Equal(1f, Time.timeScale);

		Character agent = Current;
		Assert.Equal(play.PlayDataController.StartCharacterType, agent.InfoController.CharacterType);
		Assert.Equal(CharacterStateType.TagIn, agent.StateController.GetCurrCharacterStateType());
		// The agent comes down on the generated ground and runs on it, level with the tops of the Land tiles.
		Assert.True(_game.Until(() => Running(agent), 10f));
		Vector3 root = play.TileRoot.transform.position;
		Assert.Equal(root.y - RunPrefabs.GroundRow * RunPrefabs.TileSize.y + RunPrefabs.CharacterSize.y / 2f, agent.transform.position.y, 2);
		float x = agent.transform.position.x;
		_game.Frames(1f);
		Assert.True(_game.Until(() => Running(agent), 0.1f) && agent.transform.position.x > x + 200f);

		// Untouched, it runs on through the hero patterns (each one's invincible item comes before its obstacle and minion) into
		// fever, whose item comes last: the fever obstacle ends the agent's life.
		// The host presses the continue button of each tutorial the run shows. The pattern under the camera stays known while
		// the next ones load.
		bool lost = false;
		Assert.True(_game.Until(delegate()
		{
			if (MyUIInGameTutorial.Instance.GetIsShowTutorial()) SceneKit.Press("OnBtnContinue");
			lost |= play.MapGenerator.GetPatternAt(play.MainCameraContainerTransform.position.x) == null;
			return agent.StateController.GetCurrCharacterStateType() == CharacterStateType.DeathGameOver;
		}, 150f));
		Assert.False(lost);
		Assert.True(_game.Logged("ChangeMapBackgroundFeverTime"));
		Assert.Contains(Placed<Obstacle>(), o => Math.Abs(o.transform.position.x - agent.transform.position.x) < RunPrefabs.TileSize.x);
		Assert.Equal(DeathType.Obstacle, play.GetResultDeathType());
		// The game-over roll tween ends in DieCharacter; guest play then starts the title again.
		Assert.True(_game.Until(() => play.GetState() == PlayGame.State.gameover, 2f));
		Assert.True(_game.Until(() => _scenes[_scenes.Count - 1] == "Init", 5f));
		Assert.True(PlayerPrefs.GetInt("IsTutorialPlayed_Intro") == 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(false, DeathType.Gap)]
	[InlineData(true, DeathType.GetLeftBehind)]
	public void FallingBelowTheGroundOrBehindTheScreenEndsTheRunWithThatCause(bool behind, DeathType cause)
	{
		PlayGame play = StartRun();
		Character agent = Current;
		Assert.True(_game.Until(() => Running(agent), 10f));
		Vector3 at = agent.transform.position;
		agent.transform.position = behind ? new Vector3(play.MainCameraContainerTransform.position.x + play.PlayDataController.CharacterGetLeftBehindX - 10f, at.y, at.z)
			: new Vector3(at.x, play.PlayDataController.CharacterFallDeathY - 10f, at.z);
		Assert.True(_game.Until(() => agent.StateController.GetCurrCharacterStateType() == CharacterStateType.DeathGameOver, 1f));
		Assert.Equal(cause, play.GetResultDeathType());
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
		// The generator has laid the pattern's columns up to its cursor, a screen ahead of the camera.
		for (int layer = 0; layer < 2; layer++)
			foreach (TileSystemData tile in first.MyPatternData.GetPatternTileSystem(layer).TileSystemDatas)
			{
				if (tile.X >= first.GetMyPatternTileSystem(layer).CurrIndexX) continue;
				string name = DataManager.GetTileObjectData(tile.GetID()).Name;
				Vector3 at = root + new Vector3(tile.X * size.x + size.x / 2, -tile.Y * size.y - size.y / 2, 0f);
				Assert.Contains(placed, o => o.name == name + "(Clone)" && Vector3.Distance(o.transform.position, at) < 0.01f);
			}
		// The five coins of the pattern form one coin group; ground follows on into the next pattern.
		List<CoinItem> coins = Placed<CoinItem>().FindAll(c => c.transform.position.x < first.EndX);
		Assert.Equal(5, coins.Count);
		Assert.True(coins.TrueForAll(c => c.GroupId == coins[0].GroupId && c.GroupId >= 0));
		Assert.True(_game.Until(() => Placed<MyPoolObject>().Exists(o => o.name == "Land(Clone)" && o.transform.position.x > first.EndX), 10f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JumpAndAttackKeysChangeTheCharactersStateAndItLandsAgain()
	{
		StartRun();
		Character agent = Current;
		Assert.True(_game.Until(() => Running(agent), 10f));
		_game.Type("a");
		Assert.True(agent.AttackController.IsAttacking);
		Assert.Equal(StateInputType.Attack, agent.StateController.CurrentAttackInputType);
		Assert.True(agent.AnimationController.AnimationObject.GetComponent<tk2dAnimatedSprite>().IsPlaying("attack"));
		// The attack fires its projectile, a hit box on the Attack layer ahead of the agent, for as long as the attack lasts.
		LinearMoveProjectile projectile = Assert.Single(agent.GetComponentsInChildren<LinearMoveProjectile>());
		Assert.Equal(LayerMask.NameToLayer(Common.LayerNameAttack), projectile.gameObject.layer);
		Assert.True(projectile.transform.position.x > agent.transform.position.x);
		Assert.True(_game.Until(() => !agent.AttackController.IsAttacking && projectile == null, 1f));

		_game.Type("j");
		Assert.Equal(CharacterStateType.Normal1, agent.StateController.GetCurrCharacterStateType());
		Assert.True(agent.MoveController.CurrSpeed > 0f);
		// A second press in the air takes the next jump of the chain; then it comes down and runs again.
		_game.Frames(0.1f);
		Assert.False(agent.MoveController.IsLanded());
		_game.Type("j");
		Assert.Equal(CharacterStateType.Normal2, agent.StateController.GetCurrCharacterStateType());
		Assert.True(_game.Until(() => Running(agent), 3f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CoinsRunThroughAddToTheScoreAndAGroupRaisesTheCombo()
	{
		PlayGame play = StartRun();
		Character agent = Current;
		Assert.True(_game.Until(() => Running(agent), 10f));
		// A coin group laid whole ahead on the agent's path.
		CoinItem next = null;
		Assert.True(_game.Until(() => (next = Ahead<CoinItem>()) != null && Placed<CoinItem>().FindAll(c => c.GroupId == next.GroupId).Count == 5, 10f));
		List<CoinItem> group = Placed<CoinItem>().FindAll(c => c.GroupId == next.GroupId);
		float score = play.PlayInfo.Score, end = 0f;
		foreach (CoinItem coin in group) end = Math.Max(end, coin.transform.position.x);
		int groups = play.PlayInfo.CoinGroupObtainCount;
		Assert.True(_game.Until(() => agent.transform.position.x > end + RunPrefabs.TileSize.x, 5f));
		Assert.True(group.TrueForAll(c => !c.IsEnabled && !c.collider.enabled));
		Assert.Equal(score + group.Count, play.PlayInfo.Score);
		Assert.True(play.PlayInfo.CoinGroupObtainCount > groups && play.PlayInfo.CoinGroupComboCount > 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AMinionIsHitAndKilledByAttacksAndAnotherIsKilledByComingDownOnIt()
	{
		PlayGame play = StartRun();
		Character agent = Current;
		Minion minion = null;
		Assert.True(_game.Until(() => (minion = Ahead<Minion>()) != null, 90f));
		// Attacks typed while it comes near: the first one knocks it back, the next one kills it.
		TypeAt("a", minion, 200f);
		bool knockedBack = false;
		for (int i = 1; i < 90 && minion.StateController.GetCurrMinionStateType() != MinionStateType.beAttackedDeath; i++)
		{
			if (i % 6 == 0) _game.Type("a");
			else HostSession.Step();
			knockedBack |= minion.StateController.GetCurrMinionStateType() == MinionStateType.knockback;
		}
		Assert.True(knockedBack);
		Assert.Equal(MinionStateType.beAttackedDeath, minion.StateController.GetCurrMinionStateType());
		Assert.Equal(1, play.PlayInfo.MinionDeathCount);
		Assert.Equal(2, Placed<CoinItem>().FindAll(c => c.IsForceMagnetic).Count);

		// A jump typed so that it comes down on the next minion meets its tread detector before its body: the minion dies.
		Assert.True(_game.Until(() => (minion = Ahead<Minion>()) != null && minion.StateController.GetCurrMinionStateType() != MinionStateType.beAttackedDeath, 90f));
		TypeAt("j", minion, RunPrefabs.TileSize.x * 5f);
		Assert.True(_game.Until(() => minion.StateController.GetCurrMinionStateType() == MinionStateType.beAttackedDeath, 2f));
		Assert.Equal(1, play.PlayInfo.MinionJumpDeathCount);
		Assert.Equal(2, play.PlayInfo.MinionDeathCount);
		Assert.NotEqual(CharacterStateType.DeathGameOver, agent.StateController.GetCurrCharacterStateType());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnInvincibleItemLetsTheCharacterPassAnObstacleAndAfterItAMinionEndsTheRun()
	{
		PlayGame play = StartRun();
		Character agent = Current;
		InvincibleItem item = null;
		Obstacle obstacle = null;
		Assert.True(_game.Until(() => (item = Ahead<InvincibleItem>()) != null && (obstacle = Ahead<Obstacle>()) != null, 90f));
		Assert.True(obstacle.transform.position.x > item.transform.position.x);
		// Running into the item starts its condition; running through the obstacle then leaves the agent running.
		Assert.True(_game.Until(() => play.ConditionController.IsInvincible(), 10f));
		Assert.False(item.IsEnabled);
		Assert.Equal(1, play.PlayInfo.ContentsScoreInvincibleCount);
		Assert.True(_game.Until(() => agent.transform.position.x > obstacle.transform.position.x + RunPrefabs.TileSize.x, 3f));
		Assert.Equal(CharacterStateType.Run, agent.StateController.GetCurrCharacterStateType());
		// The condition ends after the item's time (and the character's short grace after it).
		Assert.True(_game.Until(() => !play.ConditionController.IsInvincible() && !agent.ConditionController.IsInvincible(), 3f));

		// In fever the item comes last: a jump typed before the obstacle clears it, and the minion after it ends the run.
		Assert.True(_game.Until(() => (obstacle = Ahead<Obstacle>()) != null && play.MapGenerator.GetPatternAt(obstacle.transform.position.x) is MyPattern pattern && pattern.IsFeverTime, 150f));
		TypeAt("j", obstacle, RunPrefabs.TileSize.x * 3f);
		Assert.True(_game.Until(() => agent.StateController.GetCurrCharacterStateType() == CharacterStateType.DeathGameOver, 5f));
		Assert.True(agent.transform.position.x > obstacle.transform.position.x);
		Assert.Equal(DeathType.Minion, play.GetResultDeathType());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFlashThatReplacesTheCharactersFlashKeepsFlashing()
	{
		StartRun();
		Character agent = Current;
		Assert.True(_game.Until(() => Running(agent), 10f));
		tk2dAnimatedSprite body = (tk2dAnimatedSprite)agent.ColorController.GetTargetObject();
		// As a tag-in's, a shield's or a special attack's flash that comes while another flashes.
		agent.ConditionController.AddCondition(new ConditionInvincibleWithColor(1.5f));
		agent.ConditionController.AddCondition(new ConditionInvincibleWithColor(1.5f));
		Assert.True(_game.Until(() => body.color.a < 1f, 0.5f));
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
		Assert.True(_game.Until(() => hulk.StateController.GetCurrCharacterStateType() == CharacterStateType.TagOutTimeOut, 3f));
		Assert.Equal(agent, Current.InfoController.CharacterType);
		Assert.Equal(CharacterStateType.TagIn, Current.StateController.GetCurrCharacterStateType());
		// The hero leaves behind the camera and is disabled.
		Assert.True(_game.Until(() => !hulk.StateController.IsEnabled, 3f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHeroAMemberBuysTagsInFromItsTokenInItsOwnSection()
	{
		// A new member buys the hero store's first hero, Winter Soldier, with its crystals.
		_game.ToLobby();
		foreach (string line in new[] { "MyUIMainLobby.OnBtnHeroStore", "MyUIHeroStore.OnBtnBuyHeroByCrystal", "Popup_OK_Cancel.OnBtn1" }) _game.Type(line);
		Assert.True(_game.PacedUntil(() => _game.Logged("WinterSoldier_storeselect"), 10f));
		// It rolls his abilities with its gold, and puts him in the jump deck (the deck editor's second page, ninth cell), so that he runs with them.
		Func<string> abilities = () => MyApplication.Instance.UserInfoManager.GetUserInfo().HeroListInfo.GetHeroCharacterInfo(CharacterType.WinterSoldier).ToString();
		string none = abilities();
		_game.Type("MyUIHeroStore.OnBtnBuyCheapGatcha");
		Assert.True(_game.PacedUntil(() => abilities() != none, 10f));
		foreach (TutorialType type in Enum.GetValues(typeof(TutorialType))) SaveManager.SaveIsTutorialPlayed(type, true);
		_game.Tap("MyUIHeroStore.OnBtnBack", "MyUIMainLobby.MyDeckSetting", "Popup_DeckController.SetRightPage", "Popup_HeroDeckListUnit.SelectListHero 8",
			"Popup_DeckController.CancelBtn", "MyUIMainLobby.OnBtnStartGame", "MyUIReadyLobby.OnBtnStartGame");
		Assert.True(_game.PacedUntil(() => Play.Instance != null && Play.Instance.IsPlaying(), 30f));
		Assert.Contains(Play.Instance.PlayDataController.RelayDeckUnitList, unit => unit._characterType == CharacterType.WinterSoldier && !unit._isTrial);
		// Its section lays its token, and the character running into it tags it in.
		HeroTokenItem token = null;
		Assert.True(_game.Until(() => (token = Placed<HeroTokenItem>().Find(t => t.CharacterType == CharacterType.WinterSoldier)) != null, 150f));
		Assert.Equal(CharacterType.WinterSoldier, Play.Instance.MapGenerator.GetPatternAt(token.transform.position.x).CharacterType);
		Assert.True(_game.Until(() => Current.InfoController.CharacterType == CharacterType.WinterSoldier, 10f));
		// The HUD shows his abilities' slots, each with its icon, and hides the slots left over.
		MyUIInGameGachaItemSlot[] slots = SceneKit.Get<MyUIInGameGachaItemSlot[]>(MyUIInGame.instance.GatchaItemInfo, "_itemSlots");
		MyUIInGameGachaItemSlot[] shown = Array.FindAll(slots, slot => slot.IconSprite.enabled);
		Assert.InRange(shown.Length, 1, slots.Length - 1);
		Assert.All(shown, slot => Assert.Equal("Gacha_" + slot.GatchaType, slot.IconSprite.spriteName));
		Assert.False(_game.Logged("RelayDeckUnit is null"));
		Assert.Empty(Engine.Exceptions);
	}
}
