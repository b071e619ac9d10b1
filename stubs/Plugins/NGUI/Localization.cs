// Stand-in for NGUI's Localization: texts by key from the TextAsset "Localization/<language>" (lines "key = value"); an unknown key gives the key itself.
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	public const string DefaultLanguage = "English";

	static Localization mInstance;
	public static Localization instance { get { if (mInstance == null) mInstance = new Localization(); return mInstance; } }

	string mLanguage;
	Dictionary<string, string> mTexts;

	/// <summary>The language whose file is read; English until someone sets it.</summary>
	public string currentLanguage
	{
		get { return mLanguage ?? DefaultLanguage; }
		set { mLanguage = value; mTexts = null; }
	}

	public static string Localize(string key) { return instance.Get(key); }

	public string Get(string key)
	{
		if (key == null) return null;
		if (mTexts == null) mTexts = Load(currentLanguage);
		string text;
		return mTexts != null && mTexts.TryGetValue(key, out text) ? text : key;
	}

	// Each line "key = value" (split at the first '=', both sides trimmed; later lines win); other lines are skipped. Null when there is no file, so a later call looks again.
	static Dictionary<string, string> Load(string language)
	{
		TextAsset asset = Resources.Load("Localization/" + language, typeof(TextAsset)) as TextAsset;
		if (asset == null) return null;
		Dictionary<string, string> texts = new Dictionary<string, string>();
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			string key = line.Substring(0, eq).Trim().TrimStart('\uFEFF');
			if (key.Length > 0) texts[key] = line.Substring(eq + 1).Trim();
		}
		return texts;
	}
}
