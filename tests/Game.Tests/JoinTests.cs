using System;
using UnityEngine;
using Xunit;

/// <summary>Game parts that nothing joined, reached from the start as a player types them.</summary>
[Collection("Engine")]
public class JoinTests
{
	/// <summary>An event term from yesterday to tomorrow, as the URL info carries it.</summary>
	static string Running()
	{
		return DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "/" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
	}

	static bool Shown<T>() where T : Component { return UnityEngine.Object.FindObjectOfType(typeof(T)) != null; }

	static UserInfo User { get { return MyApplication.Instance.UserInfoManager.GetUserInfo(); } }

	/// <summary>A run started in the ready lobby, to the result screen's popups (queued when its gift list, after sign-in's, comes in).</summary>
	static void Run(HostSession game, int runs)
	{
		game.Type("MyUIReadyLobby.OnBtnStartGame");
		Assert.True(game.PacedUntil(() => game.Log.FindAll(line => line.StartsWith("Received ProtocolType : giftlist")).Count == runs + 1, 180f));
	}

	[Fact]
	public void CheckInPopupsShowAndTheQueueGoesOnToTheDistanceEvent()
	{
		using (HostSession game = new HostSession())
		{
			game.Server.UrlInfo["checkineventterm"] = Running();
			game.ToLobby();
			// The server's check-in reward names the operator's day; each popup shows it until it is closed.
			Assert.True(game.PacedUntil(Shown<Popup_Event_CheckIn_Today>, 2f));
			game.Type("Popup_Event_CheckIn_Today.CancelBtn");
			Assert.True(game.PacedUntil(Shown<Popup_Event_CheckIn>, 1f));
			game.Type("Popup_Event_CheckIn.CancelBtn");
			Assert.True(game.PacedUntil(() => !Shown<Popup_Event_CheckIn>(), 1f));
			game.Type("MyUIMainLobby.OnBtnEventDistance");
			Assert.True(game.PacedUntil(Shown<Popup_Event_PlayDistance>, 1f));
			Assert.Equal(1, PopupManager.Instance.PopUpCount);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheRechargeEventShowsOnceATermInTheReadyLobby()
	{
		using (HostSession game = new HostSession())
		{
			game.Server.UrlInfo["eventrechargeterm"] = Running();
			game.ToLobby();
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			game.Type("MyUIHeroStore.OnBtnStartGame");
			Assert.True(game.PacedUntil(Shown<Popup_Event_EventRecharge>, 1f));
			game.Type("Popup_Event_EventRecharge.CancelBtn");
			game.Type("MyUIReadyLobby.OnBtnBack");
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			game.Type("MyUIHeroStore.OnBtnStartGame");
			Assert.False(game.PacedUntil(Shown<Popup_Event_EventRecharge>, 1f));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheHeroStoreAndTheReadyLobbyShowTheHerosMissionLines()
	{
		using (HostSession game = new HostSession())
		{
			game.ToLobby();
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			MyUIHeroStoreMission store = (MyUIHeroStoreMission)UnityEngine.Object.FindObjectOfType(typeof(MyUIHeroStoreMission));
			Assert.Equal("Run 300 m (0/300)", MissionLine(store, "_uiMissionUnits"));
			// A new member has done none of them, so no line is checked.
			Assert.All(SceneKit.Get<MyUIHeroStoreMissionUnit[]>(store, "_uiMissionUnits"), unit => Assert.False(SceneKit.Get<UISprite>(unit, "_checkmarkSprite").enabled));
			game.Type("MyUIHeroStore.OnBtnStartGame");
			MyUIReadyLobbyHeroMissionInfo ready = (MyUIReadyLobbyHeroMissionInfo)UnityEngine.Object.FindObjectOfType(typeof(MyUIReadyLobbyHeroMissionInfo));
			Assert.Equal("Run 300 m (0/300)", MissionLine(ready, "_uiHeroMissionUnits"));
			Assert.Equal("Winter Soldier's missions", SceneKit.Get<UILabel>(ready, "_heroNameLabel").text);
			Assert.Empty(Engine.Exceptions);
		}
	}

	static string MissionLine(Component panel, string units)
	{
		return SceneKit.Get<UILabel>(SceneKit.Get<Component[]>(panel, units)[0], "_missionLabel").text;
	}

	[Fact]
	public void AfterARunTheReviewAndDistanceEventsShowOnceTheirTermsHold()
	{
		using (HostSession game = new HostSession())
		{
			game.Server.UrlInfo["revieweventterm"] = Running();
			game.Server.UrlInfo["playeventterm"] = Running();
			game.ToLobby();
			// The member has run 20000 m in all before (a run and its end, as the player's own device sent them).
			string wid = "wid=" + User.Wid;
			string otp = game.Post("gamestart", wid).GetProperty("OTP").ToString();
			game.Post("gameend", wid + "&o=" + otp + "&d=20000");
			foreach (TutorialType type in Enum.GetValues(typeof(TutorialType))) SaveManager.SaveIsTutorialPlayed(type, true);
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			game.Type("MyUIHeroStore.OnBtnStartGame");
			Run(game, 1);
			Assert.True(game.PacedUntil(Shown<Popup_Event_Review>, 1f));
			game.Type("Popup_Event_Review.CancelBtn");
			Assert.True(game.PacedUntil(Shown<Popup_Event_PlayDistance>, 1f));
			game.Type("Popup_Event_PlayDistance.CancelBtn");
			// The second play is not a review turn (every third), and the 10000 m tier is kept as shown.
			game.Type("MyUIResult.OnBtnReadyGame");
			Assert.True(game.PacedUntil(() => MyUIReadyLobby.Instance != null && MyUIReadyLobby.Instance.gameObject.activeInHierarchy, 5f));
			Run(game, 2);
			Assert.False(game.PacedUntil(() => Shown<Popup_Event_Review>() || Shown<Popup_Event_PlayDistance>(), 1f));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void TheLobbysEnergyInfoSchedulesTheEnergyFullNoticeBelowFull()
	{
		using (HostSession game = new HostSession())
		{
			// Once the player is a member, and before the lobby asks for energy, a run started on the player's device spends one.
			bool spent = false;
			Program.Frame += delegate(string scene)
			{
				if (spent || game.Server.LastRequest("gameuserlogin") == null) return;
				game.Post("gamestart", "wid=" + game.Post("getmember", "kid=" + game.Server.LastRequest("addmember")["kid"]).GetProperty("Wid").GetInt32());
				spent = true;
			};
			game.ToLobby();
			Assert.True(game.PacedUntil(() => game.Logged("NotificationController: \""), 2f));
			Assert.Equal(4, User.HasEnergy);
		}
	}
}
