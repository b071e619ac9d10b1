// Stand-in for NGUI's UIGrid: Reposition lays its active children out in cells of cellWidth x cellHeight.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) Reposition(); }

	/// <summary>Child i goes to column i % maxPerLine, row i / maxPerLine (one line when maxPerLine is 0), downwards from the grid; z is kept.</summary>
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) children.Add(t);
		if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			int col = arrangement == Arrangement.Horizontal ? along : across;
			int row = arrangement == Arrangement.Horizontal ? across : along;
			Transform t = children[i];
			t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
		}
	}
}
