// Stand-in for NGUI's UIButton: isEnabled turns the button's collider on and off.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;

	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return c != null ? c.enabled : mEnabled; }
		set { mEnabled = value; Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; }
	}
}
