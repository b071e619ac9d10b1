using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started as the host starts it (Program.Open) in a working folder of its own, stepped frame by frame, with lines
/// typed as a player types them.
/// </summary>
public sealed class HostSession : IDisposable
{
	public readonly List<string> Log = new List<string>();
	public readonly StandInServer Server;
	/// <summary>The working folder: the server's store and PlayerPrefs.txt.</summary>
	public readonly string Folder;
	readonly bool _ownFolder;

	/// <summary>Starts at Init, or at the scene named (a test scene), in a new folder, deleted at the end; or in the given one (a later start of the same host), kept.</summary>
	public HostSession(string folder = null, string scene = "Init")
	{
		_ownFolder = folder == null;
		Folder = folder ?? Directory.CreateTempSubdirectory("game-").FullName;
		Engine.Reset();
		Engine.Log = Log.Add;
		Server = Program.Open(Folder, scene);
	}

	public void Dispose()
	{
		Server.Dispose();
		// As the host does when it closes.
		PlayerPrefs.Save();
		Engine.Reset();
		Engine.Log = Console.WriteLine;
		if (_ownFolder) Directory.Delete(Folder, true);
	}

	/// <summary>Runs from the start through sign-in to the lobby (UICommon and its additive scenes).</summary>
	public void ToLobby()
	{
		Assert.Equal("UICommon", Program.Run("UICommon", TimeSpan.FromSeconds(60)));
	}

	/// <summary>Types a line (a touch or key) and runs the frame it lands in.</summary>
	public void Type(string line)
	{
		Assert.True(PlayerInput.Type(line), line);
		Engine.Step(Program.FrameTime);
	}

	/// <summary>Types each line once an active object of its type takes it (popups come a few frames after the touch that opens them).</summary>
	public void Tap(params string[] lines)
	{
		foreach (string line in lines)
		{
			Assert.True(Until(() => PlayerInput.Type(line), 10f), line);
			Frames(0.1f);
		}
	}

	/// <summary>One frame as the host runs it: last frame's keys let go, then the engine's step.</summary>
	public static void Step()
	{
		PlayerInput.Frame();
		Engine.Step(Program.FrameTime);
	}

	public void Frames(float seconds)
	{
		for (float t = 0f; t < seconds; t += Program.FrameTime) Step();
	}

	/// <summary>Runs frames until done holds, at most seconds of game time; whether it held.</summary>
	public bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds; t += Program.FrameTime)
		{
			if (done()) return true;
			Step();
		}
		return done();
	}

	/// <summary>As Until, a millisecond of real time a frame as the host runs them, since the server's replies take real time.</summary>
	public bool PacedUntil(Func<bool> done, float seconds)
	{
		return Until(delegate() { Thread.Sleep(1); return done(); }, seconds);
	}

	/// <summary>Another member's device sends a request to the server stand-in; the reply.</summary>
	public JsonElement Post(string protocol, string fields)
	{
		using (HttpClient client = new HttpClient())
		{
			HttpResponseMessage reply = client.PostAsync(Server.BaseUrl + protocol, new StringContent(fields, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
			return JsonDocument.Parse(reply.Content.ReadAsStringAsync().Result).RootElement;
		}
	}

	/// <summary>Whether a logged line contains text.</summary>
	public bool Logged(string text) { return Log.Exists(l => l.Contains(text)); }
}
