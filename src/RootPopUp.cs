/*
 * Base popup whose GetCurrentPopUp returns itself unless a subclass overrides it.
 */
using UnityEngine;

public class RootPopUp : MonoBehaviour
{
	public virtual RootPopUp GetCurrentPopUp()
	{
		return this;
	}
}
