// Stand-in for NGUI's UICamera: the event camera and the statics describing the current touch; no input is read here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 delta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static int currentTouchID = -1;
	public static Vector2 lastTouchPosition;

	// Each frame this camera hands on the touches, so it is the one whose events are handled.
	void Update() { currentCamera = camera; }
}
