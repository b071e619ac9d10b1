using UnityEngine;

/// <summary>
/// The game's copy of NGUI's draggable panel, for the help pages: a press and drag move the panel
/// by the touch delta along the scaled axes, and the release springs it to where it stands, which
/// ends the drag through MySpringPanel.onMyFinished.
/// </summary>
public class UIMyDraggablePanelForHelp : MonoBehaviour
{
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public float scrollWheelFactor = 0f;
	public float springStrength = 13f;

	bool mPressed = false;

	public void Press (bool pressed)
	{
		mPressed = pressed;
		if (!pressed) MySpringPanel.Begin(gameObject, transform.localPosition, springStrength);
	}

	public void Drag ()
	{
		if (!mPressed) return;
		Vector2 delta = UICamera.currentTouch.delta;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}

	public void Scroll (float delta)
	{
		MoveRelative(scale * (delta * scrollWheelFactor));
	}

	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
	}
}
