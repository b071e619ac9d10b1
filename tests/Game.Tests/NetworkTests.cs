/*
 * Runs the game's networking classes against a local test server: each test starts a server with
 * the shared key, and registers factories so MyApplication gets a NetworkManager aimed at the
 * server's URL, AudioController loads, and NetworkMain's TCP client aims at the server's TCP port
 * on loopback. Requests are asynchronous; Call hands a request a pair of ok and fail callbacks and
 * Pump steps the engine until one fires. SignIn drives the member sign-in flow, adding the member
 * or game user when the server answers -10. _encryption is read only when MyApplication is first
 * built, so a test sets it before first touching Net.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's NetworkManager, AProtocol and Protocol_* classes (and NetworkMain's TCP client) against
/// the stand-in server on 127.0.0.1, driven by the engine stand-in's player loop.
/// </summary>
[Collection("Engine")]
public class NetworkTests : IDisposable
{
	/// <summary>
	/// The same key is given to the server and to the NetworkManager, which is what lets the server
	/// read encrypted requests.
	/// </summary>
	const string Key = "0123456789abcdef0123456789abcdef";

	/// <summary>
	/// A fresh server for each test instance, started in the constructor and disposed with it.
	/// </summary>
	readonly StandInServer _server = new StandInServer();
	/// <summary>
	/// Read by the MyApplication factory at build time; the encryption test sets it before its
	/// first use of Net.
	/// </summary>
	bool _encryption;

	public NetworkTests()
	{
		Engine.Reset();
		// Log lines are dropped.
		Engine.Log = delegate(string line) { };
		_server.EncryptKey = Key;
		// The server is started before any factory uses its URL or TCP port.
		_server.Start();
		Engine.RegisterPrefab("Misc/MyApplication", delegate()
		{
			GameObject go = new GameObject("MyApplication");
			MyApplication app = go.AddComponent<MyApplication>();
			NetworkManager net = go.AddComponent<NetworkManager>();
			Set(app, "_networkManager", net);
			Set(app, "_userInfoManager", go.AddComponent<UserInfoManager>());
			Set(app, "_bundleVersion", "1.0.0");
			Set(app, "_audioControllerPath", "Misc/AudioController");
			// The game's HTTP requests go to the local server's base URL.
			Set(net, "_serverUrl", _server.BaseUrl);
			Set(net, "_isEncryption", _encryption);
			Set(net, "_encryptKey", Key);
			return go;
		});
		Engine.RegisterPrefab("Misc/AudioController", delegate()
		{
			GameObject go = new GameObject("AudioController");
			go.AddComponent<AudioController>();
			return go;
		});
		Engine.RegisterPrefab("Misc/NetworkMain", delegate()
		{
			GameObject go = new GameObject("NetworkMain");
			NetworkMain main = go.AddComponent<NetworkMain>();
			// The TCP test flag together with the loopback address and the server's TCP port set
			// below is what the TCP client is given.
			main.m_UseTCPTest = true;
			Set(main, "m_strTestIP", "127.0.0.1");
			Set(main, "m_iTestPort", _server.TcpPort);
			return go;
		});
	}

	public void Dispose()
	{
		_server.Dispose();
		Engine.Reset();
	}

	static void Set(object target, string field, object value)
	{
		// Looks only on the runtime type, so a private field declared on a base class is not found
		// and GetField returns null, which fails with a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static NetworkManager Net { get { return MyApplication.Instance.NetworkManager; } }
	static UserInfoManager Users { get { return MyApplication.Instance.UserInfoManager; } }
	static UserInfo User { get { return Users.GetUserInfo(); } }

	/// <summary>Runs frames until done holds; the time limit is wall-clock, the requests' 20 s timeout is game time.</summary>
	static void Pump(Func<bool> done)
	{
		// Each pass steps 0.01 s of game time and sleeps 1 ms so replies from the server's threads
		// can arrive; after 15 s of wall-clock time the final assert reports "timed out".
		DateTime until = DateTime.Now.AddSeconds(15);
		while (!done() && DateTime.Now < until)
		{
			Engine.Step(0.01f);
			Thread.Sleep(1);
		}
		Assert.True(done(), "timed out");
	}

	/// <summary>Runs one request to its callback; true if ok ran, false if fail ran.</summary>
	static bool Call(Action<DelDataReceiveComplete, DelDataReceiveFail> request)
	{
		// Stays null until one of the callbacks runs; Pump ends as soon as either has set it.
		bool? result = null;
		request(delegate() { result = true; }, delegate() { result = false; });
		Pump(() => result.HasValue);
		return result.Value;
	}

	static bool CallUsers(Action<DefaultDelegate, DefaultFailedDelegate> request)
	{
		// Wraps the same two callbacks in the UserInfoManager's delegate types.
		return Call((ok, fail) => request(new DefaultDelegate(ok), new DefaultFailedDelegate(fail)));
	}

	/// <summary>
	/// ConnectServer's sign-in as MyUILogo drives it: -10 from getmember adds the member, -10 from
	/// gameuserlogin adds the game user. Returns the failures met on the way.
	/// </summary>
	static List<string> SignIn(string kid)
	{
		// The identity is set on the user before ConnectServer starts reading it.
		User.ProviderUid = kid;
		User.DeviceIdentifier = "device-" + kid;
		User.NickName = "runner";
		ConnectServer connect = new ConnectServer();
		List<string> failures = new List<string>();
		bool failed = false;
		DelDataReceiveComplete ok = delegate() { };
		// Declared null first so the callback below can pass itself as the fail callback of the
		// retry it starts.
		DelDataReceiveFail fail = null;
		fail = delegate()
		{
			failures.Add(connect.ConnectType + " " + connect.ErrorCode);
			// A -10 from getmember adds the member, a -10 from gameuserlogin adds the game user;
			// any other failure sets failed, which ends the pump and makes the assert list every
			// failure met.
			if (connect.ConnectType == ConnectServer.E_ConnectType.E_GetMember && connect.ErrorCode == -10)
				connect.Net_AddMember(ok, fail);
			else if (connect.ConnectType == ConnectServer.E_ConnectType.E_GameUserLogin && connect.ErrorCode == -10)
				connect.Net_AddGameUser(ok, fail);
			else
				failed = true;
		};
		connect.Net_Start(ok, fail);
		Pump(() => connect.IsComplete || failed);
		Assert.True(connect.IsComplete, string.Join(", ", failures));
		// A new member gives two entries, one for each -10 detour; a returning member gives none.
		return failures;
	}

	[Fact]
	public void NewMemberSignsInThroughTheMinus10Path()
	{
		// The term ends at 2020-01-08 00:00:00, which the game reads back as midnight of that day.
		_server.UrlInfo["checkineventterm"] = "2020-01-01 00:00:00/2020-01-08 00:00:00";
		Assert.True(Call((ok, fail) => Net.Net_GetUrlInfo(ok, fail)));
		Assert.Equal("1.0.0", Net.ServerRecommendVer);
		Assert.Equal(new DateTime(2020, 1, 8), Users.GetGameEventInfo().checkineventterm_to);

		List<string> failures = SignIn("kid-new");

		Assert.Equal(new[] { "E_GetMember -10", "E_GameUserLogin -10" }, failures);
		Assert.True(User.Wid > 0);
		Assert.Equal("kid-new", User.ProviderUid);
		// A new member starts with 1000 gold and 5 energy.
		Assert.Equal(1000, User.GameMoney);
		Assert.Equal(5, User.HasEnergy);
		Assert.Equal("kid-new", _server.LastRequest("addmember")["kid"]);

		// The same member signs in again without a detour.
		int wid = User.Wid;
		Assert.Empty(SignIn("kid-new"));
		Assert.Equal(wid, User.Wid);
	}

	[Fact]
	public void BuyingAPowerUpKitSpendsGold()
	{
		SignIn("kid-buyer");
		// The goods list is loaded first so the kit's index and coin price can be found.
		Assert.True(Call((ok, fail) => Net.Net_GoodsList(ok)));
		GoodsUnitInfo kit = null;
		IEnumerator goods = Users.GetGoodsInfo().GetGoodsEnumeratorList();
		while (goods.MoveNext())
		{
			GoodsUnitInfo unit = (GoodsUnitInfo)goods.Current;
			if (unit.Type == GoodsType.ItemPowerUpKit && unit.ItemIndex == (int)ItemType.CaptainShield)
				kit = unit;
		}
		Assert.NotNull(kit);

		int gold = User.GameMoney;
		Assert.True(CallUsers((ok, fail) => Users.GetBuyGoodsGold(kit.GoodsIndex, ok, fail)));
		// The purchase spends exactly the kit's coin price.
		Assert.Equal(gold - kit.PriceCoin, User.GameMoney);
		Assert.Equal(GoodsType.ItemPowerUpKit, Net.NetInOutData.BuyGoodsInfo().Out_GoodsType);

		Assert.True(CallUsers((ok, fail) => Users.GetRefreshItemCountInfo(ok, fail)));
		Assert.Equal(1, User.ItemListInfo.GetItemInfo(ItemType.CaptainShield).Amount);
	}

	[Fact]
	public void HeroListAndDeckReadBack()
	{
		SignIn("kid-deck");
		Assert.True(CallUsers((ok, fail) => Users.ChangeAgent((CharacterType)3, ok, fail)));
		Assert.True(Call((ok, fail) => Net.Net_HeroList(ok, fail)));
		Assert.True(User.HeroListInfo.IsHeroCharacterInfo((CharacterType)3));
		Assert.Equal(3, User.CurrentAgent);

		DeckInfo jump = User.DeckListInfo.GetDeckInfo(HeroType.jump);
		// Slots 0 and 2 are set; the empty slots 1 and 3 are sent as 0, giving "21,0,24,0".
		jump.SetHero(0, (CharacterType)21);
		jump.SetHero(2, (CharacterType)24);
		Assert.True(CallUsers((ok, fail) => Users.SetHeroDeckListInfo(ok, fail)));
		Assert.Equal("21,0,24,0", _server.LastRequest("setherodeck")["j"]);

		// An array of four zero heroes empties the deck before it is read back from the server.
		jump.SetHeroes(new CharacterType[4]);
		Assert.True(Call((ok, fail) => Net.Net_GetHeroDeck(ok, fail)));
		Assert.Equal((CharacterType)21, jump.GetHeroAt(0));
		Assert.Equal((CharacterType)24, jump.GetHeroAt(2));
	}

	[Fact]
	public void GameStartThenGameEndSendsTheScore()
	{
		SignIn("kid-runner");
		Assert.True(CallUsers((ok, fail) => Users.GetStartInGameInfo("1,3", ok, fail)));
		NetGameEndInfo end = Net.NetInOutData.GameEndInfo();
		// The game start returns a non-zero OTP, which the game end sends back as "o".
		Assert.NotEqual(0, end.OTP);

		end.Wid = User.Wid;
		end.Score = 4321;
		end.Distance = 800;
		end.GetGoldCount = 55;
		end.TrialCount = "555";
		Assert.True(CallUsers((ok, fail) => Users.SetInGameEnd(ok, fail)));

		Dictionary<string, string> sent = _server.LastRequest("gameend");
		Assert.Equal("4321", sent["s"]);
		Assert.Equal(end.OTP.ToString(), sent["o"]);
		// A new member's 1000 gold plus the 55 picked up gives 1055.
		Assert.Equal(1055, end.GoldBalance);
		Assert.Equal(4321, User.MissionInfo.TopScore);
		Assert.Equal(1, User.MissionInfo.PlayCount);
	}

	[Fact]
	public void GiftListAndAcceptingAGift()
	{
		SignIn("kid-receiver");
		int receiver = User.Wid;
		SignIn("kid-sender");
		int sender = User.Wid;
		Assert.True(CallUsers((ok, fail) => Users.SendEnergyGiftToFriend(receiver, ok, fail)));

		// Switching the Wid makes the receiver the acting user without signing in again.
		User.Wid = receiver;
		Assert.True(Call((ok, fail) => Net.Net_GiftList(ok, fail)));
		MailInfo mail = Users.GetMailInfo();
		Assert.Equal(1, mail.Count());
		Assert.Equal(sender, mail.GetMailUnitInfo(0).SenderWid);

		Assert.True(CallUsers((ok, fail) => Users.GetFriendsGift(mail.GetMailUnitInfo(0).Sequence, ok, fail)));
		Assert.True(Call((ok, fail) => Net.Net_GiftList(ok, fail)));
		Assert.Equal(0, mail.Count());
		Assert.True(CallUsers((ok, fail) => Users.GetMyShieldReflashInfo(ok, fail)));
		// Accepting the energy gift raises the starting 5 to 6.
		Assert.Equal(6, User.HasEnergy);
	}

	[Fact]
	public void FriendScoresComeOverTcp()
	{
		// NetworkSettings exists before the TCP client is initialized.
		new GameObject("NetworkSettings").AddComponent<NetworkSettings>();
		SignIn("kid-friend");
		int friend = User.Wid;
		NetworkMain.Instance().Initialize();
		Assert.True(Call((ok, fail) => NetworkMain.Instance().SendProcUpdateRankPoint(700, 90, ok, fail)));

		SignIn("kid-me");
		Assert.True(Call((ok, fail) => Net.Net_AddFriend(new List<string> { friend.ToString() }, ok, fail)));
		Assert.True(Call((ok, fail) => NetworkMain.Instance().SendProcGetFriendList(ok, fail)));
		// The friend list counts two, the added friend and the member itself.
		Assert.Equal(2, Users.GetFriendInfo().Count());

		Assert.True(Call((ok, fail) => NetworkMain.Instance().SendProcGetFriendScore(ok, fail)));
		Assert.Equal(700, Users.GetFriendScore().GetFriendScoreInfo(friend).Score);

		Net.CreateFriendRankInfo();
		RankingInfo ranking = Users.GetRankingInfo();
		Assert.Equal(2, ranking.Count());
		IEnumerator units = ranking.GetUnitInfosEnumerator();
		while (units.MoveNext())
		{
			RankingUnitInfo unit = (RankingUnitInfo)units.Current;
			// The friend has the 700 sent over TCP, the member itself has 0, and only the member's
			// own row is marked IsMe.
			Assert.Equal(unit.Wid == friend ? 700 : 0, unit.Score);
			Assert.Equal(unit.Wid == User.Wid, unit.IsMe);
		}
	}

	[Fact]
	public void EncryptedRequestsAreOpenedWithTheSameKey()
	{
		// Set before Net is first used, so the NetworkManager is built with encryption on.
		_encryption = true;
		Assert.True(Net.IsEncryption);
		SignIn("kid-sealed");

		Dictionary<string, string> sent = _server.LastRequest("getmember");
		// The server keeps the sealed "data" field next to the fields it opened with the key, such
		// as "kid".
		Assert.True(sent.ContainsKey("data"));
		Assert.Equal("kid-sealed", sent["kid"]);
		Assert.Equal(User.Wid.ToString(), _server.LastRequest("gameuserlogin")["wid"]);
	}

	[Fact]
	public void FailedRequestReachesTheFailCallbackWithItsCode()
	{
		SignIn("kid-cheat");
		NetGameEndInfo end = Net.NetInOutData.GameEndInfo();
		end.Wid = User.Wid;
		end.Score = 99999;

		// No game start came first, so the server refuses the run.
		Assert.False(Call((ok, fail) => Net.Net_GameEnd(ok, fail)));
		Assert.Equal(MyUIResult.ERROR_SIMULTANEOUS_PLAY, Net.ErrorCode);
	}
}
