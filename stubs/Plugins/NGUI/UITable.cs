// Stand-in for NGUI's UITable: Reposition lays its active children out in rows (columns per row, 0 = one column), each cell as large as its widgets.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) Reposition(); }

	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) children.Add(t);
		if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int perRow = columns > 0 ? columns : 1;
		float y = 0f;
		for (int start = 0; start < children.Count; start += perRow)
		{
			float x = 0f, rowHeight = 0f;
			for (int i = start; i < Math.Min(start + perRow, children.Count); i++)
			{
				Transform t = children[i];
				Vector2 size = CellSize(t);
				t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
				x += size.x + padding.x * 2f;
				rowHeight = Math.Max(rowHeight, size.y + padding.y * 2f);
			}
			y += rowHeight;
		}
	}

	// A widget's size is its scale (NGUI 2.x widgets are sized by scale); the cell spans the largest one under the child.
	static Vector2 CellSize(Transform child)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			Vector3 s = w.transform.localScale;
			size = new Vector2(Math.Max(size.x, Math.Abs(s.x)), Math.Max(size.y, Math.Abs(s.y)));
		}
		return size;
	}
}
