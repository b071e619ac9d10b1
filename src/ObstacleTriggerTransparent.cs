/*
 * A trigger obstacle whose renderers are hidden every time it is enabled.
 */
using UnityEngine;

public class ObstacleTriggerTransparent : ObstacleTrigger
{	
	protected override void OnMyEnable ()
	{
		base.OnMyEnable ();

		foreach (var a in Renderers)
		{
			a.enabled = false;
		}
	}
}
