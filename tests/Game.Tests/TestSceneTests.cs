using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The developer test scenes as the host opens them (--test), with their OnGUI buttons pressed by typed lines.</summary>
[Collection("Engine")]
public class TestSceneTests
{
	[Fact]
	public void ProtocolTestButtonsSendProtocolsThatTheServerStandInAnswers()
	{
		using (HostSession game = new HostSession(scene: "ProtocolTest"))
		{
			game.Frames(0.1f);
			Assert.False(PlayerInput.Type("gui no such button"));
			game.Type("gui addmember");
			Assert.True(Answered(game, "Protocol_addmember Wid: "));
			int wid = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;
			Assert.NotEqual(0, wid);
			// The panel reads the Wid the reply stored when it draws the next button.
			game.Type("gui herolist");
			Assert.True(Answered(game, "Protocol_herolist"));
			Assert.Equal(wid.ToString(), game.Server.LastRequest("herolist")["wid"]);
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void AClickOnTheAchievementTestObjectsBoxRunsItsCommandAndAClickBesideItDoesNot()
	{
		using (HostSession game = new HostSession(scene: "AchievementTestObject"))
		{
			game.Type("click 100 100");
			game.Frames(0.1f);
			Assert.False(game.Logged("there you go."));
			game.Type("click 640 360");
			Assert.True(game.Logged("Play Games: sign in to see achievements."));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Runs frames at about the player's pace until the log holds text (the server stand-in answers over HTTP).</summary>
	static bool Answered(HostSession game, string text)
	{
		for (DateTime until = DateTime.Now.AddSeconds(10); !game.Logged(text) && DateTime.Now < until; Thread.Sleep(1)) HostSession.Step();
		return game.Logged(text);
	}
}
