// Helpers for the host's scene and prefab builders: objects whose scripts wake when the scene is complete, fields set by name, blank placeholders for art.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	// The text last shown of each label.
	static readonly Dictionary<UILabel, string> s_shownLabels = new Dictionary<UILabel, string>();

	/// <summary>
	/// In a game scene while no run is being played or while it stands still (paused: a run prints its own lines), each frame: prints the text
	/// of each visible label that has changed since it was last shown, with its path, as a screen would show it.
	/// </summary>
	public static void ShowLabels(string scene)
	{
		if (!Program.Paced || Program.Test != null || (Play.Instance != null && Play.Instance.IsPlaying() && Time.timeScale != 0f)) return;
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			string text = label.enabled ? label.text ?? string.Empty : string.Empty;
			if (text == (s_shownLabels.TryGetValue(label, out string shown) ? shown : string.Empty)) continue;
			s_shownLabels[label] = text;
			string path = label.name;
			for (Transform t = label.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			Console.WriteLine("~ " + path + " = '" + text + "'");
		}
	}

	// Root objects of the scene being built; they are activated together when it is complete.
	static List<GameObject> s_roots;

	/// <summary>Registers a scene: build makes its objects, which wake (Awake, OnEnable) together at the end, as a loaded scene's do.</summary>
	public static void Scene(string name, Action build)
	{
		Engine.RegisterScene(name, delegate()
		{
			List<GameObject> roots = s_roots = new List<GameObject>();
			try { build(); }
			finally { s_roots = null; }
			foreach (GameObject go in roots) go.SetActive(true);
		});
	}

	/// <summary>The root objects built so far for the scene being built.</summary>
	public static GameObject[] Roots() { return s_roots.ToArray(); }

	/// <summary>Registers what Resources.Load(path) gives when no file holds it.</summary>
	public static void Prefab(string path, Func<GameObject> build)
	{
		Engine.RegisterPrefab(path, delegate()
		{
			List<GameObject> roots = s_roots;
			s_roots = null;
			try { return build(); }
			finally { s_roots = roots; }
		});
	}

	/// <summary>A prefab that a field refers to and no path loads (Instantiate's original), built once.</summary>
	public static GameObject Asset(string name, Func<GameObject> build)
	{
		GameObject asset = Resources.Load("host/" + name) as GameObject;
		if (asset != null) return asset;
		Prefab("host/" + name, build);
		return (GameObject)Resources.Load("host/" + name);
	}

	/// <summary>A new object, a child of parent if given.</summary>
	public static GameObject Obj(string name, Component parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		else if (s_roots != null) { go.SetActive(false); s_roots.Add(go); }
		return go;
	}

	/// <summary>A new object named after T with a T on it, a child of parent if given.</summary>
	public static T New<T>(Component parent = null, string name = null) where T : Component
	{
		return (T)Add(typeof(T), name ?? typeof(T).Name, parent);
	}

	static Component Add(Type type, string name, Component parent)
	{
		GameObject go = Obj(name, parent);
		return type == typeof(Transform) ? go.transform : go.AddComponent(type);
	}

	/// <summary>A button on a child of owner that sends function to target on a click, as NGUI's UIButtonMessage does.</summary>
	public static UIButtonMessage Button(Component owner, string function, Component target = null)
	{
		UIButtonMessage button = New<UIButtonMessage>(owner, function);
		button.target = (target ?? owner).gameObject;
		button.functionName = function;
		return button;
	}

	/// <summary>Clicks the active object of that name (as a player's touch would); false if there is none.</summary>
	public static bool Press(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Reads a field of any access on the target's type or a base type.</summary>
	public static TValue Get<TValue>(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Fields);
			if (f != null) return (TValue)f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>Sets a field of any access on the target's type or a base type; gives the target back.</summary>
	public static T Set<T>(T target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Fields);
			if (f == null) continue;
			f.SetValue(target, value);
			return target;
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>
	/// Gives the behaviour blank child objects for its unset serialized GameObject and engine or plug-in
	/// component fields (art), and, as Unity's serializer does, empty arrays, lists and strings for unset
	/// ones; null elements of set arrays are filled, and unset arrays named in sizes get that many.
	/// With depth above 0, fields of the game's own component types get blank ones too, filled to depth - 1.
	/// A single component field takes one the object or a parent holds, or for the game's own types one
	/// anywhere in the hierarchy, before a new one. By field name: a prefab or asset gets a blank prefab
	/// (one per type), a button gets NGUI's button parts, a message target is the parent's object.
	/// </summary>
	public static T Blanks<T>(T behaviour, int depth = 0, params (string field, int length)[] sizes) where T : Component
	{
		(string, int)[] outer = s_sizes;
		if (sizes.Length > 0) s_sizes = sizes;
		try { return Fill(behaviour, depth); }
		finally { s_sizes = outer; }
	}

	// Array lengths by field name for the Blanks call under way.
	static (string field, int length)[] s_sizes = new (string, int)[0];

	static T Fill<T>(T behaviour, int depth) where T : Component
	{
		for (Type t = behaviour.GetType(); t != null && !IsStub(t); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
				object value = f.GetValue(behaviour);
				if (f.FieldType.IsArray)
				{
					Type e = f.FieldType.GetElementType();
					Array a = (Array)value;
					if (a == null || a.Length == 0) a = Array.CreateInstance(e, Array.Find(s_sizes, x => x.field == f.Name).length);
					for (int i = 0; i < a.Length && Fillable(e, depth); i++)
						if (a.GetValue(i) as UnityEngine.Object == null) a.SetValue(Blank(e, f.Name + i, behaviour, depth, false), i);
					f.SetValue(behaviour, a);
				}
				else if (Fillable(f.FieldType, depth) && value as UnityEngine.Object == null)
					f.SetValue(behaviour, Blank(f.FieldType, f.Name, behaviour, depth, true));
				else if (value == null && (f.FieldType == typeof(string) || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
					f.SetValue(behaviour, f.FieldType == typeof(string) ? string.Empty : Activator.CreateInstance(f.FieldType));
			}
		return behaviour;
	}

	/// <summary>An array of count blank objects (GameObjects or components), children of parent.</summary>
	public static T[] Blanks<T>(Component parent, string name, int count) where T : UnityEngine.Object
	{
		T[] a = new T[count];
		for (int i = 0; i < count; i++) a[i] = (T)Blank(typeof(T), name + i, parent, 0, false);
		return a;
	}

	static bool IsStub(Type t) { return t.Assembly == typeof(GameObject).Assembly || t.Assembly.GetName().Name == "Plugins"; }

	static bool Fillable(Type t, int depth)
	{
		if (t == typeof(GameObject)) return true;
		if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return false;
		return IsStub(t) || depth > 0;
	}

	// A shared (not array element) component is one the object or a parent holds, or for the game's
	// own types, one anywhere in the owner's hierarchy.
	static object Blank(Type t, string name, Component owner, int depth, bool shared)
	{
		if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("asset", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			GameObject asset = Asset(t == typeof(GameObject) ? name : t.Name, () => t == typeof(GameObject) ? Obj(name) : Fill(Add(t, t.Name, null), depth - 1).gameObject);
			return t == typeof(GameObject) ? asset : asset.GetComponent(t);
		}
		if (t == typeof(GameObject) && name.IndexOf("target", StringComparison.OrdinalIgnoreCase) >= 0)
			return (owner.transform.parent ?? owner.transform).gameObject;
		if (t == typeof(GameObject))
		{
			GameObject go = Obj(name, owner);
			if (name.IndexOf("btn", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("button", StringComparison.OrdinalIgnoreCase) >= 0)
				foreach (Type part in new[] { typeof(BoxCollider), typeof(UIButton), typeof(UIButtonMessage), typeof(UIButtonOffset), typeof(UIButtonScale) }) go.AddComponent(part);
			return go;
		}
		for (Transform p = shared && t != typeof(Transform) ? owner.transform : null; p != null; p = p.parent)
		{
			Component held = p.GetComponent(t);
			if (held != null) return held;
		}
		Component[] inTree = shared && !IsStub(t) ? owner.transform.root.gameObject.GetComponentsInChildren(t, true) : new Component[0];
		if (inTree.Length > 0) return inTree[0];
		Component c = Add(t, name, owner);
		if (!IsStub(t)) Fill(c, depth - 1);
		return c;
	}
}
