/*
 * A trigger obstacle shown as a button. Enabling it plays the on animation and turns its renderers
 * on. A character hit switches it to the off animation.
 */
using UnityEngine;

public class ObstacleTriggerButton : ObstacleTrigger
{	
	[SerializeField] tk2dAnimatedSprite _animatedSprite = null;
	[SerializeField] string _onAnimName = null;
	[SerializeField] string _offAnimName = null;

	protected override void OnMyEnable ()
	{
		base.OnMyEnable ();
		_animatedSprite.Play (_onAnimName);

		foreach (var a in Renderers)
		{
			a.enabled = true;
		}
	}

	protected override void OnMyCharacterHit ()
	{
		_animatedSprite.Play (_offAnimName);
	}
}
