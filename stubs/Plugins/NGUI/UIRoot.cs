// Stand-in for NGUI's UIRoot: the UI's virtual screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	/// <summary>UI units per screen pixel.</summary>
	public float pixelSizeAdjustment { get { return manualHeight > 0 && Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; } }
}
