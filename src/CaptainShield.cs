/*
 * Component with an empty trigger handler; entering its trigger does nothing.
 */
using UnityEngine;

public class CaptainShield : MonoBehaviour {
	
	void OnTriggerEnter(Collider collider)
	{
		
	}
}
