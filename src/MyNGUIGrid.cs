using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's copy of NGUI's grid: lays its children out in cells, a row of maxPerLine at a time
/// (0 = one row). Setting repositionNow lays them out on the next Update.
/// </summary>
public class MyNGUIGrid : MonoBehaviour
{
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Start ()
	{
		Reposition();
	}

	void Update ()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition ()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		if (sorted) list.Sort((a, b) => string.Compare(a.name, b.name));

		int x = 0;
		int y = 0;
		foreach (Transform child in list)
		{
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			if (0 < maxPerLine && maxPerLine <= ++x)
			{
				x = 0;
				++y;
			}
		}
	}
}
