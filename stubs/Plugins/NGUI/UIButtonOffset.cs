// Stand-in for NGUI's UIButtonOffset: the press/hover offset effect; nothing to draw, so it only exists to be enabled or disabled.
using UnityEngine;

public class UIButtonOffset : MonoBehaviour
{
}
