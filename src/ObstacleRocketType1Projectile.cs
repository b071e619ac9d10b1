/*
 * Drives the rocket's flight. Run restores the starting local position, enables the sprite,
 * renderer and projectile trigger, plays the running clip, starts the linear mover and plays a
 * launch sound. Update ends the flight once local x has dropped to _endX, hiding everything and
 * calling the end callback. Explode instead plays the explosion clip and ends through its
 * completion callback. Enable and Disable both snap back to the position captured in Awake, so
 * each run starts from the same spot.
 */
using UnityEngine;

public class ObstacleRocketType1Projectile : MonoBehaviour
{
	[SerializeField] private LinearMoveProjectile _projectile;
	[SerializeField] private tk2dAnimatedSprite _animatedSprite;
	[SerializeField] private Renderer _renderer;

	[SerializeField] private string _runningAnimationName;
	[SerializeField] private string _explosionAnimationName;

	private Vector3 _originalLocalPosition;
	private DefaultDelegate _onEndDelegate;

	private float _endX;

	private void Awake()
	{
		// Captured once, before any movement, as the reset point for every run.
		this._originalLocalPosition = this.transform.localPosition;
	}

	public void Run(float endX, DefaultDelegate onEndDelegate)
	{
		this._endX = endX;
		this._onEndDelegate = onEndDelegate;

		this.Enable();

		this._animatedSprite.Play(this._runningAnimationName);
		this._projectile.Run();

		Play.Instance.EffectController.PlayEffect("Obstacle_Missile_Launching", null);
	}

	public void Explode()
	{
		this._animatedSprite.Play(this._explosionAnimationName);
		this._animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.OnEndExplode);
	}

	private void OnEndExplode(tk2dAnimatedSprite sprite, int clipId)
	{
		this.Disable();

		if ( null != this._onEndDelegate )
		{
			this._onEndDelegate();
		}
	}

	public void Enable()
	{
		this.transform.localPosition = this._originalLocalPosition;

		this._animatedSprite.enabled = true;
		this._renderer.enabled = true;
		this._projectile.EnableTrigger();
		// Setting enabled turns Update on; Disable turns it off, so the end check runs only during
		// a flight.
		this.enabled = true;
	}

	public void Disable()
	{
		this.transform.localPosition = this._originalLocalPosition;

		this._animatedSprite.enabled = false;
		this._renderer.enabled = false;
		this._projectile.DisableTrigger();
		this.enabled = false;
	}

	private void Update()
	{
		// The flight ends once local x is at or below _endX; for example, with _endX at -800, an x
		// of -805 ends it.
		if ( this.transform.localPosition.x <= this._endX )
		{
			this.Disable();

			if ( null != this._onEndDelegate )
			{
				this._onEndDelegate();
			}
		}
	}
}
