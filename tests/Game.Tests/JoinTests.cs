using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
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

	/// <summary>Frames at the host's pace, since the server's replies take real time, until done holds.</summary>
	static bool Until(HostSession game, Func<bool> done, float seconds)
	{
		return game.Until(delegate() { Thread.Sleep(1); return done(); }, seconds);
	}

	static UserInfo User { get { return MyApplication.Instance.UserInfoManager.GetUserInfo(); } }

	/// <summary>Another client's request to the server stand-in (another member's device); its reply.</summary>
	static JsonElement Post(HostSession game, string protocol, string fields)
	{
		using (HttpClient client = new HttpClient())
		{
			HttpResponseMessage reply = client.PostAsync(game.Server.BaseUrl + protocol, new StringContent(fields, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
			return JsonDocument.Parse(reply.Content.ReadAsStringAsync().Result).RootElement;
		}
	}

	/// <summary>A run started in the ready lobby, to the result screen's popups (queued when its gift list, after sign-in's, comes in).</summary>
	static void Run(HostSession game, int runs)
	{
		game.Type("MyUIReadyLobby.OnBtnStartGame");
		Assert.True(Until(game, () => game.Log.FindAll(line => line.StartsWith("Received ProtocolType : giftlist")).Count == runs + 1, 60f));
	}

	[Fact]
	public void CheckInPopupsShowAndTheQueueGoesOnToTheDistanceEvent()
	{
		using (HostSession game = new HostSession())
		{
			game.Server.UrlInfo["checkineventterm"] = Running();
			game.ToLobby();
			// The server's check-in reward names the operator's day; each popup shows it until it is closed.
			Assert.True(Until(game, Shown<Popup_Event_CheckIn_Today>, 2f));
			game.Type("Popup_Event_CheckIn_Today.CancelBtn");
			Assert.True(Until(game, Shown<Popup_Event_CheckIn>, 1f));
			game.Type("Popup_Event_CheckIn.CancelBtn");
			Assert.True(Until(game, () => !Shown<Popup_Event_CheckIn>(), 1f));
			game.Type("MyUIMainLobby.OnBtnEventDistance");
			Assert.True(Until(game, Shown<Popup_Event_PlayDistance>, 1f));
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
			Assert.True(Until(game, Shown<Popup_Event_EventRecharge>, 1f));
			game.Type("Popup_Event_EventRecharge.CancelBtn");
			game.Type("MyUIReadyLobby.OnBtnBack");
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			game.Type("MyUIHeroStore.OnBtnStartGame");
			Assert.False(Until(game, Shown<Popup_Event_EventRecharge>, 1f));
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
			string otp = Post(game, "gamestart", wid).GetProperty("OTP").ToString();
			Post(game, "gameend", wid + "&o=" + otp + "&d=20000");
			foreach (TutorialType type in Enum.GetValues(typeof(TutorialType))) SaveManager.SaveIsTutorialPlayed(type, true);
			game.Type("MyUIMainLobby.OnBtnHeroStore");
			game.Type("MyUIHeroStore.OnBtnStartGame");
			Run(game, 1);
			Assert.True(Until(game, Shown<Popup_Event_Review>, 1f));
			game.Type("Popup_Event_Review.CancelBtn");
			Assert.True(Until(game, Shown<Popup_Event_PlayDistance>, 1f));
			game.Type("Popup_Event_PlayDistance.CancelBtn");
			// The second play is not a review turn (every third), and the 10000 m tier is kept as shown.
			game.Type("MyUIResult.OnBtnReadyGame");
			Assert.True(Until(game, () => MyUIReadyLobby.Instance != null && MyUIReadyLobby.Instance.gameObject.activeInHierarchy, 5f));
			Run(game, 2);
			Assert.False(Until(game, () => Shown<Popup_Event_Review>() || Shown<Popup_Event_PlayDistance>(), 1f));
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
				Post(game, "gamestart", "wid=" + Post(game, "getmember", "kid=" + game.Server.LastRequest("addmember")["kid"]).GetProperty("Wid").GetInt32());
				spent = true;
			};
			game.ToLobby();
			Assert.True(Until(game, () => game.Logged("NotificationController: \""), 2f));
			Assert.Equal(4, User.HasEnergy);
		}
	}
}
