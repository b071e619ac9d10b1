using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the host runs it: its player loop from the Init scene (MyUIInit) through the splash,
/// the Logo scene's URL info, version check and sign-in against the server stand-in, SelectAgent, to
/// the lobby.
/// </summary>
[Collection("Engine")]
public class StartTests : IDisposable
{
	readonly List<string> _log = new List<string>();
	StandInServer _server;

	public StartTests()
	{
		Engine.Reset();
		Engine.Log = _log.Add;
	}

	public void Dispose()
	{
		if (_server != null) _server.Dispose();
		Engine.Reset();
	}

	[Fact]
	public void FirstRunSignsUpPicksAnAgentAndReachesTheLobby()
	{
		List<string> scenes = new List<string>();
		Engine.SceneLoaded += scenes.Add;
		_server = Program.Open();

		Assert.Equal("UICommon", Program.Run("UICommon", TimeSpan.FromSeconds(60)));
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(new[] { "Init", "Logo", "SelectAgent", "UICommon", "MainLobby", "HeroStore", "ReadyLobby", "PopUp" }, scenes);
		Assert.True(MyUICommon.Instance != null && MyUIMainLobby.Instance != null && MyUIHeroStore.Instance != null
			&& MyUIReadyLobby.Instance != null && PopupManager.Instance != null);

		// The new-member path, then the member as the server stand-in keeps it.
		string memberId = PlayerPrefs.GetString("MemberID");
		Assert.Equal(memberId, _server.LastRequest("addmember")["kid"]);
		Assert.NotNull(_server.LastRequest("addgameuser"));
		UserInfo user = MyApplication.Instance.UserInfoManager.GetUserInfo();
		Dictionary<string, JsonElement> member = Ask("getmember", "kid=" + memberId);
		Assert.Equal(0, member["ErrorCode"].GetInt32());
		Assert.Equal(user.Wid, member["Wid"].GetInt32());
		Dictionary<string, JsonElement> login = Ask("gameuserlogin", "wid=" + user.Wid);
		Assert.Equal((int)CharacterType.NickFury, login["CurrentAgent"].GetInt32());
		Assert.Equal((int)CharacterType.NickFury, user.CurrentAgent);
	}

	Dictionary<string, JsonElement> Ask(string protocol, string form)
	{
		using (HttpClient http = new HttpClient())
		{
			HttpResponseMessage reply = http.PostAsync(_server.BaseUrl + protocol, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
			return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(reply.Content.ReadAsStringAsync().Result);
		}
	}
}
