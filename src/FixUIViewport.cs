/*
 * This fits the camera's viewport to the screen rectangle between two marker transforms, as seen
 * through a source camera, and scales its orthographic size to match. Awake derives the usable
 * screen height once from the design aspect, and LateUpdate reprojects the markers every frame, in
 * the editor as well.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class FixUIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	
	public float fixedWidth;
	public float fixedHeight;
	
	public float fullSize = 1f; // not used except for reference
	private Camera mCam;
	private float screenFixedHeight;
	
	void Awake ()
	{
		// Example: an 800x480 design (aspect 1.67) on a 1024x768 screen has 1.67 > 1.33, so the
		// usable height is 1024 / 1.67 = 614.4 pixels.
		float targetAspect = fixedWidth / fixedHeight;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		if(targetAspect > windowaspect)
		{
			screenFixedHeight = Screen.width / targetAspect ;
		}
		else if(targetAspect <= windowaspect)
		{
			screenFixedHeight = Screen.height;
		}
	}
	
	void Start ()
	{
		mCam = camera;	
		
		if(sourceCamera == null)
			sourceCamera = Camera.main;
	}
	
	void LateUpdate(){
		if (topLeft != null && bottomRight != null) {
				if (Screen.width == 0 || Screen.height == 0 || screenFixedHeight == 0)
					return;
				
				
		
				Vector3 topLeft = sourceCamera.WorldToScreenPoint(this.topLeft.position);
				Vector3 bottomRight = sourceCamera.WorldToScreenPoint(this.bottomRight.position);
				Rect newRect = new Rect(topLeft.x / Screen.width,
										bottomRight.y / Screen.height,
										(bottomRight.x - topLeft.x) / Screen.width,
										(topLeft.y - bottomRight.y) / Screen.height);
				
				// The marker height in pixels is divided by the usable height, so markers 307
				// pixels apart give 0.5 when the usable height is 614.4.
				float orthoSize = (topLeft.y - bottomRight.y) / screenFixedHeight;

				if (newRect != mCam.rect)
					mCam.rect = newRect;

				if (mCam.orthographicSize != orthoSize)
					mCam.orthographicSize = orthoSize;
		}
	}
	

	

}
