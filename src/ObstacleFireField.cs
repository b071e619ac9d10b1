/*
 * Shows the fire sprite and plays its normal clip while the obstacle is enabled, and stops and
 * hides it when disabled. Exploding switches to the explosion clip and registers a completion
 * callback, so the obstacle disables itself once that clip finishes.
 */
using UnityEngine;

public class ObstacleFireField : Obstacle
{
	[SerializeField] private tk2dAnimatedSprite _animatedSprite;
	[SerializeField] private string _normalAnimName;
	[SerializeField] private string _explosionAnimName;

	protected override void OnMyEnable()
	{
		base.OnMyEnable();

		_animatedSprite.renderer.enabled = true;
		_animatedSprite.Play(this._normalAnimName);
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		_animatedSprite.Stop();
		_animatedSprite.renderer.enabled = false;
	}

	protected override void OnExplode()
	{
		// The callback is assigned before Play so it is in place when the explosion clip starts.
		_animatedSprite.animationCompleteDelegate = OnAnimationComplete;
		_animatedSprite.Play(this._explosionAnimName);
	}

	/// <summary>
	/// Has the tk2d completion-callback signature; registered when the field explodes.
	/// </summary>
	private void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		this.Disable();
	}
}
