/*
 * Forwards NGUI press, drag and scroll events from this object to a UIDraggableCameraForMainLobby.
 * Awake finds that camera once: through the serialized target, adding the component if it is
 * absent, or else from the nearest parent. Each handler forwards only while this component is
 * enabled, its object is active and a camera was found.
 */
using UnityEngine;

public class MyNGUIDragCamera : IgnoreTimeScale
{
	private void Awake()
	{
		if (this.target != null)
		{
			if (this.draggableCamera == null)
			{
				this.draggableCamera = this.target.GetComponent<UIDraggableCameraForMainLobby>();
				if (this.draggableCamera == null)
				{
					this.draggableCamera = this.target.gameObject.AddComponent<UIDraggableCameraForMainLobby>();
				}
			}
			// Cleared after use so the target is not looked up again.
			this.target = null;
		}
		else if (this.draggableCamera == null)
		{
			this.draggableCamera = NGUITools.FindInParents<UIDraggableCameraForMainLobby>(base.gameObject);
		}
	}

	private void OnPress(bool isPressed)
	{
		if (base.enabled && NGUITools.GetActive(base.gameObject) && this.draggableCamera != null)
		{
			this.draggableCamera.Press(isPressed);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (base.enabled && NGUITools.GetActive(base.gameObject) && this.draggableCamera != null)
		{
			this.draggableCamera.Drag(delta);
		}
	}

	private void OnScroll(float delta)
	{
		if (base.enabled && NGUITools.GetActive(base.gameObject) && this.draggableCamera != null)
		{
			this.draggableCamera.Scroll(delta);
		}
	}

	public UIDraggableCameraForMainLobby draggableCamera;

	[SerializeField]
	[HideInInspector]
	private Component target;
}
