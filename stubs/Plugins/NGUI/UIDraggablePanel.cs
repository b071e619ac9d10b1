// Stand-in for NGUI's UIDraggablePanel: referenced only; no dragging without input.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}
