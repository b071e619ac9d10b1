// Stand-in for NGUI's UIPanel: holds its clip rectangle (centre x, y, width, height) and alpha; draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public float alpha = 1f;
}
