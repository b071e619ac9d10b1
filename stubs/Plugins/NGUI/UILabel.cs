// Stand-in for NGUI's UILabel: holds its text and colour; draws nothing.
using System;
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";

	/// <summary>Printed size at scale 1: the longest line at half a unit a character, one unit a line.</summary>
	public Vector2 relativeSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return new Vector2(0f, 0f);
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
