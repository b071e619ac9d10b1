using UnityEngine;

/// <summary>
/// Panel's contents on which the drag events will be sent.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag Panel Contents")]
[ExecuteInEditMode]
public class UIMyDragPanelContents : MonoBehaviour
{
	/// <summary>
	/// Reference to the scroll view that will be dragged by the script.
	/// </summary>

	public UIMyDraggablePanelForHelp draggablePanel;

	// Deprecated functionality, kept for backwards compatibility
	[HideInInspector][SerializeField] UIPanel panel;

	/// <summary>
	/// Automatically upgrade this functionality to the new one.
	/// </summary>
	void Awake ()
	{
		// A legacy serialized panel is converted once. The code finds or adds the draggable panel
		// on it, then clears the field so the conversion never repeats.
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIMyDraggablePanelForHelp>();

				if (draggablePanel == null)
					draggablePanel = panel.gameObject.AddComponent<UIMyDraggablePanelForHelp>();
			}
			panel = null;
		}
	}

	/// <summary>
	/// Find the scroll view.
	/// </summary>

	void Start ()
	{
		// Start runs after every Awake, so this parent search happens only when no conversion
		// supplied a panel.
		if (draggablePanel == null)
			draggablePanel = NGUITools.FindInParents<UIMyDraggablePanelForHelp>(gameObject);
	}

	/// <summary>
	/// Press event -- forwarded to Scroll View unless the drag is disabled.
	/// </summary>

	void OnPress (bool pressed)
	{
		// Input is forwarded only while this component is enabled and its object is active.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Press(pressed);
	}

	/// <summary>
	/// Drag event -- forwarded to Scroll View.
	/// </summary>

	void OnDrag (Vector2 delta)
	{
		// The drag delta is not passed on; Drag takes no arguments.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Drag();
	}

	/// <summary>
	/// Scroll event -- forwarded to Scroll View.
	/// </summary>

	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Scroll(delta);
	}
}
