using UnityEngine;

/// <summary>
/// Attaching this script to any object will make it draggable, moving the specified
/// object instead the default one. One common use for this script is allowing the
/// user to easily make the camera move by dragging the UI stretched over the camera.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag Camera")]
[ExecuteInEditMode]
public class UIDragCameraForMainLobby : IgnoreTimeScale
{
	/// <summary>
	/// Found on target or in parents during Awake when left unset.
	/// </summary>
	public UIDraggableCameraForMainLobby draggableCamera;
	
	bool mWasDragging = false;
	
	bool mStopDrag = false;
	

	[HideInInspector][SerializeField] Component target;
	
	void Awake()
	{
		if (target != null)
		{
			if (draggableCamera == null)
			{
				draggableCamera = target.GetComponent<UIDraggableCameraForMainLobby>();
				if (draggableCamera == null) draggableCamera = target.gameObject.AddComponent<UIDraggableCameraForMainLobby>();
			}
			target = null;
		}
		else if (draggableCamera == null)
		{
			draggableCamera = NGUITools.FindInParents<UIDraggableCameraForMainLobby>(gameObject);
		}
	}
	
	void OnPress (bool isPressed)
	{
		// Releasing after a drag clears the stop flag, so the next drag works again.
		if( isPressed == false && mWasDragging)
		{
			mWasDragging = false;
			mStopDrag = false;
		}
		
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Press(isPressed);
	}
	
	void OnDrag (Vector2 delta)
	{
		
		if(  mWasDragging == false )
		{
			mWasDragging = true;

		}
		
		// After StopDrag, drags are ignored until the finger is lifted.
		if(mStopDrag == true)
		{
			return;
		}
		
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Drag(delta);
	}
	
	/// <summary>
	/// Throws if no draggable camera was found.
	/// </summary>
	public void StopDrag()
	{
		mStopDrag = true;
		// A fake release ends the press on the camera, which also fires onDragFinished.
		draggableCamera.Press(false);
	}
	
	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null) draggableCamera.Scroll(delta);
	}
}
