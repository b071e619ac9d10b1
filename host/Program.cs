// The start: plays the engine player's part for the game's code. dotnet run --project host -- [scene to stop at] [--guest] [--test script]; lines typed on stdin are the player's touches and keys (PlayerInput).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServer;
using UnityEngine;

public static class Program
{
	/// <summary>Game time of one frame.</summary>
	public const float FrameTime = 1f / 30f;

	/// <summary>Set by --guest: the run takes the guest button on the title screen.</summary>
	public static bool Guest;

	/// <summary>Set by --test: the developer test scene (named after its script) opened instead of Init.</summary>
	public static string Test;

	/// <summary>Set when the host is run from the command line: a run goes at the player's pace.</summary>
	public static bool Paced;

	/// <summary>Set by a frame's handlers (Frame) when that frame goes at the player's pace: Run lets it take a frame's time on the clock.</summary>
	public static bool AtPlayersPace;

	/// <summary>Raised after each frame with the name of the last scene loaded.</summary>
	public static event Action<string> Frame;

	public static int Main(string[] args)
	{
		string stopAt = null;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--guest") Guest = true;
			else if (args[i] == "--test" && i + 1 < args.Length) Test = args[++i];
			else stopAt = args[i];
		if (Test != null && Array.IndexOf(TestScenes.Names, Test) < 0) { Console.WriteLine("test scenes: " + string.Join(", ", TestScenes.Names)); return 2; }
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		Paced = true;
		PlayerInput.ReadStdin();
		Engine.SceneLoaded += name => Console.WriteLine("== scene " + name);
		using (StandInServer server = Open(Directory.GetCurrentDirectory(), Test ?? "Init"))
		{
			string end = Run(stopAt, TimeSpan.MaxValue);
			// As the engine player does when it closes.
			PlayerPrefs.Save();
			Console.WriteLine(end == stopAt ? "== reached " + end : "== stopped in " + end + (Engine.QuitRequested ? " (quit)" : ""));
			return end == stopAt || (stopAt == null && Engine.QuitRequested) ? 0 : 1;
		}
	}

	/// <summary>
	/// Points Resources at the data, starts the server stand-in, registers the prefabs and scenes, and opens Init (or the scene
	/// named). With a folder (the host's working folder), the server's store, PlayerPrefs.txt and the sign-in setting are loaded from it and saved to it.
	/// </summary>
	public static StandInServer Open(string folder = null, string scene = "Init")
	{
		Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		Frame = null;
		StandInServer server = new StandInServer();
		if (folder != null)
		{
			server.StorePath = Path.Combine(folder, StandInServer.StoreFile);
			PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.txt");
			PlayerPrefs.Load();
		}
		Prime31.LocalAccount.Use(folder == null ? null : Path.Combine(folder, Prime31.LocalAccount.FileName));
		server.Start();
		LobbyObjects.DailyCrystal = server.DailyCrystal;
		Prefabs.Register(server);
		Scenes.Register();
		RunScenes.Register();
		TestScenes.Register();
		Frame += SceneKit.ShowLabels;
		Application.LoadLevel(scene);
		return server;
	}

	/// <summary>
	/// Runs frames until the game quits, or stopAt has been loaded and has run a second (its Start and
	/// additive scenes), or the wall-clock limit passes. On the way to stopAt it presses OK on SelectAgent
	/// for the agent shown; a typed session (from the command line, no stopAt) goes at the player's pace,
	/// and there the player picks the agent. Gives the last scene loaded.
	/// </summary>
	public static string Run(string stopAt, TimeSpan limit)
	{
		string scene = Application.loadedLevelName;
		float sceneTime = 0f, stopTime = -1f;
		bool agentChosen = stopAt == null, typed = Paced && stopAt == null;
		Action<string> loaded = delegate(string name)
		{
			scene = name;
			sceneTime = 0f;
			if (name == stopAt) stopTime = 0f;
		};
		Engine.SceneLoaded += loaded;
		DateTime until = limit == TimeSpan.MaxValue ? DateTime.MaxValue : DateTime.Now + limit;
		Stopwatch frameClock = Stopwatch.StartNew();
		try
		{
			while (!Engine.QuitRequested && DateTime.Now < until && stopTime < 1f)
			{
				PlayerInput.Frame();
				Engine.Step(FrameTime);
				if (Engine.QuitRequested) Engine.SendToAll("OnApplicationQuit");
				sceneTime += FrameTime;
				if (stopTime >= 0f) stopTime += FrameTime;
				if (scene == "SelectAgent" && stopAt != scene && sceneTime >= 1f && !agentChosen)
					agentChosen = SceneKit.Press("OnBtnOk");
				if (Frame != null) Frame(scene);
				Thread.Sleep(AtPlayersPace || typed ? Math.Max(1, (int)(FrameTime * 1000f - frameClock.ElapsedMilliseconds)) : 1);
				AtPlayersPace = false;
				frameClock.Restart();
			}
		}
		finally { Engine.SceneLoaded -= loaded; }
		return stopTime >= 0f ? stopAt : scene;
	}
}
