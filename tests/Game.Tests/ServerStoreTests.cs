using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The server stand-in's store as the game meets it from the host's start: energy, notices, an operator's event data,
/// gacha, gift dates, and the store and PlayerPrefs kept from one start to the next. An operator's data is written to the
/// store file while the host is stopped.
/// </summary>
[Collection("Engine")]
public class ServerStoreTests : IDisposable
{
	readonly string _folder = Directory.CreateTempSubdirectory("game-").FullName;

	public void Dispose() { Directory.Delete(_folder, true); }

	static UserInfo User { get { return MyApplication.Instance.UserInfoManager.GetUserInfo(); } }

	static T Shown<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>The first start signs a new member up; then, with the host stopped, an operator edits the store and that member.</summary>
	void SignUpThenEdit(Action<JsonObject, JsonObject> edit)
	{
		using (HostSession game = new HostSession(_folder)) game.ToLobby();
		Edit(store => edit(store, store["Members"][0].AsObject()));
	}

	void Edit(Action<JsonObject> edit)
	{
		string path = Path.Combine(_folder, StandInServer.StoreFile);
		JsonObject store = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
		edit(store);
		File.WriteAllText(path, store.ToJsonString());
	}

	static JsonObject Notice(int type, string content, DateTime from, DateTime to)
	{
		return new JsonObject { ["NoticeType"] = type, ["Content"] = content, ["From"] = from, ["To"] = to };
	}

	/// <summary>Starts a run from the ready lobby and presses each tutorial's continue, as a player would, until done holds.</summary>
	static bool Run(HostSession game, Func<bool> done)
	{
		game.Type("MyUIReadyLobby.OnBtnStartGame");
		return game.PacedUntil(delegate()
		{
			if (MyUIInGameTutorial.Instance != null && MyUIInGameTutorial.Instance.GetIsShowTutorial()) game.Type("MyUIInGameTutorial.OnBtnContinue");
			return done();
		}, 180f);
	}

	/// <summary>Opens a shop popup with its lobby button, then closes it; the amounts its five buttons showed.</summary>
	static string Packs<T>(HostSession game, string button) where T : Component
	{
		game.Type(button);
		Assert.True(game.PacedUntil(() => Shown<T>() != null, 2f));
		string packs = string.Join(" ", SceneKit.Get<UILabel[]>(Shown<T>(), "_Contents_Label").Select(l => l.text));
		game.Type(typeof(T).Name + ".CancelBtn");
		return packs;
	}

	[Fact]
	public void ARunAtNoEnergyIsRefusedThenEnergyRefillsAndARunSpendsIt()
	{
		SignUpThenEdit(delegate(JsonObject store, JsonObject member)
		{
			store["EnergyRefillSeconds"] = 3;
			member["Energy"] = 0;
			member["EnergyTime"] = DateTime.Now;
		});
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			game.Type("MyUIReadyLobby.OnBtnStartGame");
			Assert.True(game.PacedUntil(() => Shown<Popup_Ok>() != null, 5f));
			Assert.Equal("Connect Failed \nCode : 5503", Shown<Popup_Ok>().popup_param._contents);
			game.Type("Popup_Ok.OnBtn1");
			// The energy and gold shops each list five packs.
			Assert.Equal("5 10 20 30 50", Packs<Popup_BuyShieldPoint>(game, "MyUICommon.OnBtnBuyShieldPoint"));
			Assert.Equal("1000 5000 10000 20000 50000", Packs<Popup_BuyGold>(game, "MyUICommon.OnBtnBuyGold"));
			// The lobby's timer counts NextEnergySec down in real seconds, then asks again.
			Assert.True(game.PacedUntil(() => User.HasEnergy == 1, 300f));
			NetGameEndInfo run = MyApplication.Instance.NetworkManager.NetInOutData.GameEndInfo();
			Assert.True(Run(game, () => run.OTP != 0 && Play.Instance != null));
			Assert.Equal(0, User.HasEnergy);
		}
	}

	[Fact]
	public void EachNoticeKindShowsAtSignInInItsTermAndUnderConstructionQuitsAfterTheUpdateOffer()
	{
		DateTime past = DateTime.Now.AddDays(-2), yesterday = DateTime.Now.AddDays(-1), tomorrow = DateTime.Now.AddDays(1);
		Edit(store => store["Notices"] = new JsonArray(Notice(0, "http://127.0.0.1/news.html", past, tomorrow)));
		using (HostSession game = new HostSession(_folder))
		{
			Assert.True(game.PacedUntil(() => Shown<Popup_WebView>() != null && Shown<Popup_WebView>().popup_param != null, 30f));
			WebViewObject page = Shown<WebViewObject>();
			Assert.True(page.visibility);
			Assert.Equal("http://127.0.0.1/news.html", page.url);
			// Closed, the page is hidden and sign-in goes on to the lobby.
			game.Type("Popup_WebView.OnBtn1");
			Assert.False(page.visibility);
			game.ToLobby();
			Assert.Empty(Engine.Exceptions);
		}
		// An under-construction notice whose term is over is not sent.
		Edit(store => store["Notices"] = new JsonArray(Notice(1, "Servers rest on Sunday.", past, tomorrow), Notice(2, "Closed for works.", past, yesterday)));
		using (HostSession game = new HostSession(_folder))
		{
			Assert.True(game.PacedUntil(() => Shown<Popup_NotificationAlert>() != null && Shown<Popup_NotificationAlert>().popup_param != null, 30f));
			Assert.Equal("Servers rest on Sunday.", Shown<Popup_NotificationAlert>().popup_param._contents);
			game.Type("Popup_NotificationAlert.OnBtn1");
			game.ToLobby();
		}
		// An operator's recommended version above the app's (1.0.0) offers the update before the notices; the player plays on.
		Edit(delegate(JsonObject store)
		{
			store["Notices"] = new JsonArray(Notice(2, "Closed for works.", past, tomorrow));
			store["RecommendVer"] = "1.1.0";
		});
		using (HostSession game = new HostSession(_folder))
		{
			Assert.True(game.PacedUntil(() => Shown<Popup_OK_Cancel>() != null && Shown<Popup_OK_Cancel>().popup_param != null, 30f));
			Assert.Equal("A new version is available. Please update the game.", Shown<Popup_OK_Cancel>().popup_param._contents);
			game.Type("Popup_OK_Cancel.OnBtn2");
			Assert.True(game.PacedUntil(() => Shown<Popup_Ok>() != null, 30f));
			Assert.Equal("Closed for works.", Shown<Popup_Ok>().popup_param._contents);
			game.Type("Popup_Ok.OnBtn1");
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void DailyBonusWeeklyRewardAndCheckInAppearWithTheOperatorsDataAndPay()
	{
		SignUpThenEdit(delegate(JsonObject store, JsonObject member)
		{
			store["DailyCrystal"] = 2;
			member["LastLogin"] = DateTime.Today.AddDays(-1);
			member["WeeklyRankCheck"] = 1;
			member["LastWeekRank"] = 2;
		});
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			// A second day of sign-in pays two crystals, rank 2 of last week 2000 gold.
			Assert.Equal(2, User.DailyLoginCount);
			Assert.Equal(30 + 2, User.Cash);
			Assert.Equal(1000 + 2000, User.GameMoney);
			Assert.True(game.PacedUntil(() => Shown<Popup_RewardWeeklyRanking>() != null, 2f));
			game.Type("Popup_RewardWeeklyRanking.Confirm");
			Assert.True(game.PacedUntil(() => Shown<Popup_Event_DailyBonus>() != null, 2f));
		}
		Edit(delegate(JsonObject store)
		{
			store["UrlInfo"] = new JsonObject { ["checkineventterm"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "/" + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd") };
			store["CheckInGoodsPackageID"] = 3;
			store["CheckInCrystal"] = 5;
		});
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			// The same day: no daily bonus again, and the check-in today's popup is asked for with the package.
			Assert.True(game.PacedUntil(() => game.Logged("ShowPopup_CheckInEvent day = 2"), 2f));
			Assert.Equal(32 + 5, User.Cash);
			Assert.Equal(3, MyApplication.Instance.UserInfoManager.GetGameEventInfo().checkInEvent_GoodsPackageID);
		}
	}

	[Fact]
	public void AClearedDailyMissionPaysTheOperatorsRewardAfterTheRun()
	{
		SignUpThenEdit(delegate(JsonObject store, JsonObject member)
		{
			store["DailyMissionItem"] = (int)ItemType.CaptainShield;
			member["Mission"]["DailyMissionCode"] = (int)DailyMissionType.DaySpecialAttack;
		});
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			// The agent uses a special attack in the run, then falls.
			Assert.True(Run(game, () => Shown<MyUIPopup_DailyMission>() != null));
			MyUIPopup_DailyMission_param reward = Shown<MyUIPopup_DailyMission>().popup_param;
			Assert.Equal(ItemType.CaptainShield, reward._ItemType);
			Assert.Equal(1, reward._ItemAmount);
			Assert.Equal(1, User.MissionInfo.DailyMissionCount);
		}
	}

	[Fact]
	public void AGameOverLateInAFeverPatternStillEndsInTheResultsPopups()
	{
		SignUpThenEdit((store, member) => member["Mission"]["TopScore"] = 1);
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			// Half a second before a fever's obstacle the running agent jumps: it clears the obstacle, and the minion after it ends the run.
			float jumped = 0f, death = 0f;
			Assert.True(Run(game, delegate()
			{
				Character agent = Play.Instance == null ? null : Play.Instance.PlayCharacterManager.CurrCharacter;
				Obstacle obstacle = agent == null ? null : RunTests.Ahead<Obstacle>();
				if (obstacle != null && agent.InfoController.HeroType == HeroType.none && agent.StateController.GetCurrCharacterStateType() == CharacterStateType.Run
					&& obstacle.transform.position.x != jumped && obstacle.transform.position.x - agent.transform.position.x <= agent.MoveController.SpeedX / 2f
					&& Play.Instance.MapGenerator.GetPatternAt(obstacle.transform.position.x) is MyPattern pattern && pattern.IsFeverTime)
				{
					jumped = obstacle.transform.position.x;
					game.Type("j");
				}
				if (agent != null && death == 0f && agent.StateController.GetCurrCharacterStateType() == CharacterStateType.DeathGameOver) death = agent.transform.position.x;
				return Shown<MyUIPopup_HighRecord>() != null;
			}));
			// The result found the fever's section at the death spot, past the obstacle, and the minion as the cause, and went on to the popups: the run beat the best kept.
			Assert.True(death > jumped + RunPrefabs.TileSize.x && jumped > 0f);
			Assert.Contains(game.Log, line => line.Contains("\"GameOver_setion\"") && line.Contains("none_Level_"));
			Assert.Contains(game.Log, line => line.Contains("\"GameOver_minion\""));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AGameEndTheServerDoesNotAnswerStillShowsTheResults()
	{
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			// The network goes down as the run ends: 'gameend' fails, and the result view still shows what the run counted.
			Assert.True(Run(game, delegate()
			{
				Character agent = Play.Instance == null ? null : Play.Instance.PlayCharacterManager.CurrCharacter;
				if (agent != null && agent.StateController.GetCurrCharacterStateType() == CharacterStateType.DeathGameOver) game.Server.Stop();
				return game.Logged("\"GameOver_setion\"");
			}));
			Assert.True(game.Logged("Failure from 'gameend'."));
			Assert.Equal(Vector3.zero, SceneKit.Get<GameObject>(Shown<MyUIResult>(), "m_ResultView").transform.localPosition);
			Assert.Empty(Engine.Exceptions);
		}
	}

	static string Abilities()
	{
		HeroCharacterInfo hero = User.HeroListInfo.GetHeroCharacterInfo(CharacterType.WinterSoldier);
		return string.Join(",", hero.SAGaugeCharge, hero.RunDeath, hero.KeepMagnetic, hero.KeepInvincible, hero.KeepHero,
			hero.MoreCoin, hero.SAGaugeHero, hero.ObstacleSA, hero.MostCoin, hero.ObstacleCoin);
	}

	[Fact]
	public void AGachaRollChangesTheHerosAbilitiesAndKeepingTheOldOnesPutsThemBack()
	{
		// The hero store opens on WinterSoldier; the operator gives the member that hero and gold.
		SignUpThenEdit(delegate(JsonObject store, JsonObject member)
		{
			member["Gold"] = 5000;
			member["Heroes"].AsArray().Add(new JsonObject { ["Hid"] = (int)CharacterType.WinterSoldier });
		});
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			string none = Abilities();
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			game.Type("MyUIHeroStore.OnBtnBuyCheapGatcha");
			Assert.True(game.PacedUntil(() => Abilities() != none, 5f));
			string first = Abilities();
			game.Frames(1f);
			game.Type("MyUIHeroStore.OnBtnBuyCheapGatcha");
			Assert.True(game.PacedUntil(() => Shown<Popup_GatchaSelect>() != null, 10f));
			game.Type("Popup_GatchaSelect.OldSelectCheck");
			Assert.True(game.PacedUntil(() => Abilities() == first, 5f));
			// Two rolls at 1000 gold and keeping the old abilities at 500.
			Assert.Equal(2500, User.GameMoney);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AGiftReachesTheMailboxWithTheDateInTheFormItCuts()
	{
		SignUpThenEdit((store, member) => member["Gifts"] = new JsonArray(new JsonObject { ["Seq"] = 1, ["SenderWid"] = 20001, ["RegDate"] = new DateTime(2024, 3, 5, 6, 7, 8) }));
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			Assert.Equal(1, User.GiftCount);
			game.Type("MyUICommon.OnBtnMail");
			Assert.True(game.PacedUntil(() => Shown<PopUp_MailBoxUnit>() != null, 5f));
			Assert.Equal("03/05/24", SceneKit.Get<UILabel>(Shown<PopUp_MailBoxUnit>(), "_dateTimeLabel").text);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void ASecondStartKeepsTheMemberTheOptionsAndTheTutorialFlags()
	{
		int wid;
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			wid = User.Wid;
			game.Type("MyUICommon.OnBtnOption");
			Assert.True(game.PacedUntil(() => Shown<Popup_Option>() != null, 2f));
			game.Type("Popup_Option.OnBtn2");
			Assert.True(Run(game, () => Application.loadedLevelName == "Result"));
		}
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			Assert.True(game.Logged("[SEND] : getmember") && !game.Logged("[SEND] : addmember"));
			Assert.Equal(wid, User.Wid);
			Assert.Equal("false", SaveManager.GetString("BGM"));
			Assert.True(SaveManager.LoadIsTutorialPlayed(TutorialType.Intro));
		}
	}
}
