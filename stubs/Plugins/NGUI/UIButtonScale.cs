// Stand-in for NGUI's UIButtonScale: the press/hover scale effect; nothing to draw, so it only exists to be enabled or disabled.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
