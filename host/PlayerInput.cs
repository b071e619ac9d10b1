// The player's touches and keys as typed lines: the host reads them from stdin and hands them on once a frame; tests type them the same way.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class PlayerInput
{
	static readonly Queue<string> s_lines = new Queue<string>();
	static readonly List<KeyCode> s_keys = new List<KeyCode>();
	static readonly List<string> s_buttons = new List<string>();
	static bool s_jumpHeld;
	static int s_frames;
	// A touch that moves: the object pressed, the move each frame, and the frames it has moved.
	const int DragFrames = 5;
	static GameObject s_dragged;
	static Vector2 s_dragStep;
	static int s_dragFrame;

	/// <summary>Set when stdin has ended (its lines may still wait to be typed).</summary>
	public static bool Ended { get; private set; }

	/// <summary>Reads stdin on a background thread; each line is typed at the next frame.</summary>
	public static void ReadStdin()
	{
		Thread reader = new Thread(delegate()
		{
			for (string line; (line = Console.In.ReadLine()) != null; ) lock (s_lines) s_lines.Enqueue(line);
			Ended = true;
		});
		reader.IsBackground = true;
		reader.Start();
	}

	/// <summary>Once a frame, before the engine steps: lets go of last frame's keys and types the lines read since (one gui line a frame).</summary>
	public static void Frame()
	{
		foreach (KeyCode key in s_keys) Input.SetKey(key, false);
		foreach (string button in s_buttons) Input.SetButton(button, false);
		Input.SetMouseButton(0, false);
		if (s_dragged != null) Drag();
		s_keys.Clear();
		s_buttons.Clear();
		s_frames++;
		bool pressed = false;
		while (true)
		{
			string line;
			lock (s_lines)
			{
				if (s_lines.Count == 0) return;
				line = s_lines.Peek();
				// An OnGUI press waits for the first pass to draw the buttons, and for the next pass after another press.
				bool gui = line.TrimStart().StartsWith("gui ");
				if (gui && (pressed || s_frames == 1)) return;
				pressed |= gui;
				s_lines.Dequeue();
			}
			if (!Type(line)) Console.WriteLine("== not understood: " + line);
		}
	}

	/// <summary>
	/// One typed line: Type.Handler [n] clicks the handler on the n-th (from 0) active object of that type, as its
	/// UIButtonMessage would; esc presses Escape; pause and resume send the app to the background and back;
	/// j, a and s press Jump, AttackBasic and AttackSpecial, h holds Jump down until it is typed again, p pauses
	/// and resumes a run; gui &lt;label&gt; presses the OnGUI button of that label; click x y presses the mouse at that screen point;
	/// drag Type [n] dx dy presses the n-th object of that type and moves the touch by dx, dy over a few frames before it lets go. False when nothing took the line.
	/// </summary>
	public static bool Type(string line)
	{
		line = line.Trim();
		if (line.StartsWith("gui "))
		{
			if (!Engine.PressGUIButton(line.Substring(4))) return false;
			Console.WriteLine("== " + line);
			return true;
		}
		switch (line)
		{
			case "": return true;
			case "esc": Press(KeyCode.Escape); return true;
			case "pause": case "resume": Engine.SendToAll("OnApplicationPause", line == "pause"); return true;
			case "j": return Button("Jump");
			case "a": return Button("AttackBasic");
			case "s": return Button("AttackSpecial");
			case "h":
				Input.SetButton("Jump", s_jumpHeld = !s_jumpHeld);
				Console.WriteLine("== key Jump " + (s_jumpHeld ? "held" : "let go"));
				return true;
			case "p": return SceneKit.Press(InGamePopUpPause.instance != null ? "Resume" : "OnBtnPause");
		}
		string[] words = line.Split(' ');
		if (words[0] == "click" && words.Length == 3)
		{
			// The mouse button goes down at that screen point for one frame.
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
			Input.SetMouseButton(0, true);
			Console.WriteLine("== " + line);
			return true;
		}
		if (words[0] == "drag" && (words.Length == 4 || words.Length == 5))
		{
			MonoBehaviour pressed = Find(words[1], words.Length == 5 ? int.Parse(words[2]) : 0);
			if (pressed == null) return false;
			// As NGUI's UICamera sends a moving touch to the object under it: OnPress(true), OnDrag each frame it moves, OnPress(false).
			s_dragged = pressed.gameObject;
			s_dragStep = new Vector2(float.Parse(words[words.Length - 2]), float.Parse(words[words.Length - 1])) / DragFrames;
			s_dragFrame = 0;
			Console.WriteLine("== " + line);
			s_dragged.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		int dot = words[0].LastIndexOf('.');
		if (dot <= 0) return false;
		return Click(words[0].Substring(0, dot), words[0].Substring(dot + 1), words.Length > 1 ? int.Parse(words[1]) : 0);
	}

	/// <summary>
	/// Sends handler to the index-th active object whose type is named typeName. Its argument is the object of the
	/// active button that sends handler to it, else the object itself.
	/// </summary>
	public static bool Click(string typeName, string handler, int index = 0)
	{
		MonoBehaviour found = Find(typeName, index);
		if (found == null) return false;
		GameObject target = found.gameObject, argument = target;
		foreach (UIButtonMessage button in UnityEngine.Object.FindObjectsOfType(typeof(UIButtonMessage)))
			if (button.functionName == handler && (button.target ?? button.gameObject) == target) { argument = button.gameObject; break; }
		Console.WriteLine("== touch " + typeName + "." + handler + (index > 0 ? " " + index : ""));
		target.SendMessage(handler, argument, SendMessageOptions.RequireReceiver);
		return true;
	}

	/// <summary>The index-th active object whose type is named typeName, or null.</summary>
	static MonoBehaviour Find(string typeName, int index)
	{
		List<MonoBehaviour> found = new List<MonoBehaviour>();
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			if (b.GetType().Name == typeName && b.gameObject.activeInHierarchy) found.Add(b);
		return index < found.Count ? found[index] : null;
	}

	/// <summary>A frame of the touch that moves: it moves by a step, and after the last step it lets go.</summary>
	static void Drag()
	{
		bool moving = ++s_dragFrame <= DragFrames;
		UICamera.currentTouch.delta = moving ? s_dragStep : Vector2.zero;
		if (moving) s_dragged.SendMessage("OnDrag", s_dragStep, SendMessageOptions.DontRequireReceiver);
		else
		{
			s_dragged.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			s_dragged = null;
		}
	}

	static bool Button(string button)
	{
		Input.SetButton(button, true);
		s_buttons.Add(button);
		Console.WriteLine("== key " + button);
		return true;
	}

	static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		s_keys.Add(key);
	}

	/// <summary>Queues a line as if typed on stdin (for tests).</summary>
	public static void Enqueue(string line) { lock (s_lines) s_lines.Enqueue(line); }
}
