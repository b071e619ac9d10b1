// Stand-in for NGUI's UIWidget: the base of the drawable widgets; holds colour, alpha and depth, draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int depth;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}
