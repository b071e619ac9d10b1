// Stand-in for NGUI's NGUIMath: the spring easing, rectangle constraint and widget-bounds helpers its callers use.
using System;
using UnityEngine;

public static class NGUIMath
{
	/// <summary>Eases from toward to: the remaining gap shrinks by e^(-strength * deltaTime).</summary>
	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return to + (from - to) * (float)Math.Exp(-strength * deltaTime);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return to + (from - to) * (float)Math.Exp(-strength * deltaTime);
	}

	/// <summary>Lets part of velocity go this frame and returns that part as the distance to move; the moves add up to the starting velocity.</summary>
	public static Vector3 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
	{
		Vector2 step = velocity * (1f - (float)Math.Exp(-strength * deltaTime));
		velocity = velocity - step;
		return step;
	}

	/// <summary>The offset that brings the rectangle (minRect, maxRect) inside (minArea, maxArea); a rectangle larger than the area is aligned to the area's lower-left.</summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		if (max - min > areaMax - areaMin) return areaMin - min;
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}

	/// <summary>World-space box around every widget under trans (each widget spans its scale, centred on it); empty at trans when there are none.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			Vector3 c = w.transform.position, h = w.transform.lossyScale * 0.5f;
			min = new Vector3(Math.Min(min.x, c.x - Math.Abs(h.x)), Math.Min(min.y, c.y - Math.Abs(h.y)), Math.Min(min.z, c.z));
			max = new Vector3(Math.Max(max.x, c.x + Math.Abs(h.x)), Math.Max(max.y, c.y + Math.Abs(h.y)), Math.Max(max.z, c.z));
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
