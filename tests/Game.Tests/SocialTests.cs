using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// A device whose player has signed in with Facebook from the lobby, as the sign-in setting's local account (SignIn.json's
/// defaults: friends Ann, 100002, and Ben, 100003). The operator's store holds Ann as a member who plays.
/// </summary>
public sealed class SignedInDevice : IDisposable
{
	public const int AnnWid = 20001;
	public readonly string Folder = Directory.CreateTempSubdirectory("game-").FullName;
	/// <summary>The player's Wid after the Facebook sign-in.</summary>
	public readonly int Wid;

	public SignedInDevice()
	{
		WriteStore(Folder);
		using (HostSession game = new HostSession(Folder))
		{
			SignIn(game);
			Wid = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;
		}
	}

	/// <summary>The operator's store: Ann, the Facebook friend 100002, is a member with a score.</summary>
	public static void WriteStore(string folder)
	{
		File.WriteAllText(Path.Combine(folder, StandInServer.StoreFile),
			"{\"Members\": [{\"Wid\": " + AnnWid + ", \"Kid\": \"100002\", \"Nick\": \"Ann\", \"GameUser\": true, \"Score\": 1200}]}");
	}

	/// <summary>To the lobby, then its Facebook button; the game starts again from Init signed in, back to the lobby.</summary>
	public static void SignIn(HostSession game)
	{
		game.ToLobby();
		game.Type("MyUIMainLobby.OnBtnSocialLogin");
		game.ToLobby();
		Assert.True(AndroidMng.Instance().SocialLoginComplete);
	}

	/// <summary>A copy of the device to start from.</summary>
	public string Copy()
	{
		string copy = Directory.CreateTempSubdirectory("game-").FullName;
		foreach (string file in Directory.GetFiles(Folder)) File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
		return copy;
	}

	public void Dispose() { Directory.Delete(Folder, true); }
}

/// <summary>Friends, gifts, invites and Play Games achievements, as the player reaches them from the lobby.</summary>
[Collection("Engine")]
public class SocialTests : IClassFixture<SignedInDevice>, IDisposable
{
	readonly SignedInDevice _device;
	readonly string _folder;

	public SocialTests(SignedInDevice device)
	{
		_device = device;
		_folder = device.Copy();
	}

	public void Dispose() { Directory.Delete(_folder, true); }

	static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	static bool Shown<T>() where T : UnityEngine.Object { return Get<T>() != null; }

	static int AnnsGifts(HostSession game)
	{
		return game.Post("giftlist", "wid=" + SignedInDevice.AnnWid).GetProperty("gifts").GetArrayLength();
	}

	/// <summary>Waits for the lobby's ranking rows; the first is Ann's (her score is the highest).</summary>
	static void RankingRows(HostSession game)
	{
		Assert.True(game.PacedUntil(() => game.Logged("UpdateRankingInfo Add Ranking Unit Local Player"), 5f));
	}

	[Fact]
	public void TheLobbysFriendRefreshAsksForFriendsThenTheirScoresAndRanksThem()
	{
		// A new device: only the operator's store.
		foreach (string file in Directory.GetFiles(_folder)) File.Delete(file);
		SignedInDevice.WriteStore(_folder);
		using (HostSession game = new HostSession(_folder))
		{
			SignedInDevice.SignIn(game);
			RankingRows(game);
			int refresh = game.Log.LastIndexOf("RefreshAllFriendInfo -> SendFriendList");
			int list = game.Log.FindIndex(refresh, line => line.StartsWith("[SEND] : friendlist"));
			int scores = game.Log.FindIndex(refresh, line => line.Contains("SendProcGetFriendScore count = 2"));
			int ann = game.Log.FindIndex(refresh, line => line == "UpdateRankingInfo Add Ranking Unit Ann");
			Assert.True(refresh < list && list < scores && scores < ann, string.Join("\n", game.Log.GetRange(refresh, game.Log.Count - refresh)));
			Assert.Equal("ANN", SceneKit.Get<UILabel>(Get<MyUIMainLobbyRankingUnitFriend>(), "_nameLabel").text);
			// The time left is the ranking week's, to the coming Monday 00:00.
			DateTime weekEnd = DateTime.Today.AddDays(1);
			while (weekEnd.DayOfWeek != DayOfWeek.Monday) weekEnd = weekEnd.AddDays(1);
			int left = (int)(weekEnd - DateTime.Now).TotalSeconds;
			Assert.InRange(MyApplication.Instance.UserInfoManager.GetRankingSortInfo().RemainTime, left, left + 60);
		}
	}

	[Fact]
	public void EnergyGoesToAFriendOnlyWhileSheTakesGifts()
	{
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			RankingRows(game);
			// Ann turns gifts off on her device: the send is refused and the player is told so.
			game.Post("setgiftdeny", "wid=" + SignedInDevice.AnnWid + "&d=1");
			game.Type("MyUIMainLobbyRankingUnitFriend.OnBtnSendGift");
			game.Type("Popup_OK_Cancel.OnBtn1");
			Assert.True(game.PacedUntil(() => Shown<Popup_Ok>() && Get<Popup_Ok>().popup_param._contents == "This friend is not accepting gifts.", 5f));
			game.Type("Popup_Ok.OnBtn1");
			Assert.Equal(0, AnnsGifts(game));
			// She turns them on again, and the energy reaches her.
			game.Post("setgiftdeny", "wid=" + SignedInDevice.AnnWid + "&d=0");
			game.Type("MyUIMainLobbyRankingUnitFriend.OnBtnSendGift");
			game.Type("Popup_OK_Cancel.OnBtn1");
			Assert.True(game.PacedUntil(() => Get<MyUIMainLobbyRankingUnitFriend>().SendEnergyState == MyUIMainLobbyRankingUnitFriend.State.sent, 5f));
			Assert.Equal(1, AnnsGifts(game));
		}
		// At the next start the row still waits a day to send again.
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			RankingRows(game);
			Assert.InRange(Get<MyUIMainLobbyRankingUnitFriend>().ReciveNextSendEnergy, 86000, 86400);
		}
	}

	[Fact]
	public void AFriendIsInvitedThroughTheRequestDialogAndTheServerCountsIt()
	{
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			// Four friends invited before, so this invite is the fifth: its reward popup shows.
			for (int kid = 200001; kid <= 200004; kid++) game.Post("invite", "wid=" + _device.Wid + "&kid=" + kid);
			game.Type("MyUIMainLobby.OnBtnAddFriend");
			Assert.True(game.PacedUntil(() => Shown<PopUp_InviteUnitFriend>(), 2f));
			game.Type("PopUp_InviteUnitFriend.PopUpMessageSendInvite 1");
			Assert.True(game.PacedUntil(Shown<Popup_OK_Cancel>, 2f));
			game.Type("Popup_OK_Cancel.OnBtn1");
			Assert.True(game.PacedUntil(() => game.Logged("Facebook invitation successful: 'fbconnect://success?request=1&to%5B0%5D=100003'"), 2f));
			Assert.True(game.PacedUntil(() => MyApplication.Instance.UserInfoManager.GetUserInfo().InviteCount == 5, 5f));
			Assert.True(game.PacedUntil(Shown<Popup_Event_InviteBonus>, 2f));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AGiftFromAFriendIsAcceptedFromTheMailbox()
	{
		using (HostSession game = new HostSession(_folder))
		{
			// Ann's device sends energy before the player signs in.
			Assert.Equal(0, game.Post("sendenergy", "wid=" + SignedInDevice.AnnWid + "&r=" + _device.Wid).GetProperty("ErrorCode").GetInt32());
			game.ToLobby();
			game.Type("MyUICommon.OnBtnMail");
			Assert.Equal("Ann", SceneKit.Get<UILabel>(Get<PopUp_MailBoxUnit>(), "_nameLabel").text);
			game.Type("PopUp_MailBoxUnit.OnBtnAcceptGift");
			Assert.True(game.PacedUntil(Shown<Popup_Ok>, 2f));
			Assert.Equal(6, MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy);
		}
	}

	[Fact]
	public void LoggingOutOfFacebookFromTheOptionsEndsTheSession()
	{
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			game.Type("MyUICommon.OnBtnOption");
			Assert.True(game.PacedUntil(Shown<Popup_Option>, 2f));
			game.Type("Popup_Option.OnBtn9");
			Assert.True(game.PacedUntil(Shown<Popup_OK_Cancel>, 2f));
			game.Type("Popup_OK_Cancel.OnBtn1");
			Assert.True(game.Logged("Facebook logged out."));
		}
		// The next start has no session to go on with.
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			Assert.True(game.Logged("No stored Facebook token, proceeding to guest login."));
			Assert.True(game.Logged("Skipping lobby friend refresh. No social login."));
		}
	}

	[Fact]
	public void PlayGamesKeepsTheAchievementARunUnlocksAndShowsIt()
	{
		using (HostSession game = new HostSession(_folder))
		{
			game.ToLobby();
			game.Type("MyUICommon.OnBtnLogOut");
			Assert.True(PlayGameServices.isSignedIn());
			game.Type("MyUIReadyLobby.OnBtnStartGame");
			Assert.True(game.PacedUntil(delegate()
			{
				if (MyUIInGameTutorial.Instance != null && MyUIInGameTutorial.Instance.GetIsShowTutorial()) game.Type("MyUIInGameTutorial.OnBtnContinue");
				return game.Logged("Play Games: achievement unlocked: First Run");
			}, 180f));
			game.Type("MyUIResult.OnBtnReadyGame");
			game.ToLobby();
			game.Type("MyUICommon.OnBtnAchieve");
			Assert.True(game.Logged("Play Games achievements of Local Player:\n  [x] First Run - Play a run.\n  [ ] Good Company - Invite a friend."));
			game.Type("MyUICommon.OnBtnLeaderboards");
			Assert.True(game.Logged("Play Games leaderboards of Local Player: no scores submitted."));
		}
		// The service keeps the unlock in the sign-in setting.
		Assert.Contains("\"Unlocked\": true", File.ReadAllText(Path.Combine(_folder, Prime31.LocalAccount.FileName)));
	}
}
