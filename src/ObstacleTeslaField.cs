/*
 * Shows the left, center and right sprites when enabled. After _waitDuration it plays the field
 * sound and the appear clips on every part. Only the left part's completion callback switches all
 * parts to their normal clips, so that switch follows the left clip's length. Exploding clears
 * that callback before playing the explosion clips, so the normal clips cannot replace them.
 * Update stops the sound once the field is _stopSoundX or more behind the camera container in x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleTeslaField : Obstacle
{
	// test
	[SerializeField] private bool _testEnable;

	// body sprites
	[SerializeField] private tk2dAnimatedSprite _leftPart;
	[SerializeField] private tk2dAnimatedSprite[] _centerParts;
	[SerializeField] private tk2dAnimatedSprite _rightPart;

	// durations
	[SerializeField] private float _waitDuration;

	// anim names
	[SerializeField] private string _leftPartAppearAnimName;
	[SerializeField] private string _centerPartAppearAnimName;
	[SerializeField] private string _rightPartAppearAnimName;
	[SerializeField] private string _leftPartNormalAnimName;
	[SerializeField] private string _centerPartNormalAnimName;
	[SerializeField] private string _rightPartNormalAnimName;
	[SerializeField] private string _leftPartExplosionAnimName;
	[SerializeField] private string _centerPartExplosionAnimName;
	[SerializeField] private string _rightPartExplosionAnimName;

	// flags
	private bool _isSoundPlaying;

	/// <summary>
	/// World x distance from the camera container at which the sound stops; a negative value means
	/// the field is to the left of it.
	/// </summary>
	[SerializeField] private float _stopSoundX = -100f;

	private void Start ()
	{
		if ( _testEnable )
		{
			Enable();
		}
	}

	protected override void OnMyEnable()
	{
		base.OnMyEnable();

		this._leftPart.renderer.enabled = true;

		foreach ( tk2dAnimatedSprite anim in this._centerParts )
		{
			anim.renderer.enabled = true;
		}

		this._rightPart.renderer.enabled = true;

		// The renderers show at once; the sequence only delays the sound and the appear clips.
		StartCoroutine("StartSequence");
	}

	private IEnumerator StartSequence()
	{
		yield return new WaitForSeconds(this._waitDuration);

		this._isSoundPlaying = true;

		Play.Instance.EffectController.PlayEffect("Obstacle_Teslar_Field", null);

		this._leftPart.Play(this._leftPartAppearAnimName);
		foreach ( tk2dAnimatedSprite centerSprite in this._centerParts )
		{
			centerSprite.Play(this._centerPartAppearAnimName);
		}
		this._rightPart.Play(this._rightPartAppearAnimName);

		// Set after the Play calls; only the left part reports completion, and its callback drives
		// every part.
		this._leftPart.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.OnAppearAnimationComplete);
	}

	private void OnAppearAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		this._leftPart.Play(this._leftPartNormalAnimName);
		foreach ( tk2dAnimatedSprite centerSprite in this._centerParts )
		{
			centerSprite.Play(this._centerPartNormalAnimName);
		}
		this._rightPart.Play(this._rightPartNormalAnimName);
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		this._leftPart.renderer.enabled = false;
		this._leftPart.Stop();

		foreach ( tk2dAnimatedSprite anim in this._centerParts )
		{
			anim.renderer.enabled = false;
			anim.Stop();
		}

		this._rightPart.renderer.enabled = false;
		this._rightPart.Stop();
	}

	protected override void OnExplode()
	{
		// Cleared first so that, when the explosion clip finishes on the left part, it does not
		// start the normal clips again.
		this._leftPart.animationCompleteDelegate = null;
		this._leftPart.Play(this._leftPartExplosionAnimName);

		foreach ( tk2dAnimatedSprite anim in this._centerParts )
		{
			anim.Play(this._centerPartExplosionAnimName);
		}

		this._rightPart.Play(this._rightPartExplosionAnimName);
	}

	private void Update()
	{
		// For example, a field at x 400 with the container at 520 gives -120, which is at or below
		// -100, so the sound stops; the check repeats every frame after that.
		float xDis = this.transform.position.x - Play.Instance.MainCameraContainerTransform.position.x;
		if ( xDis <= this._stopSoundX )
		{
			Play.Instance.EffectController.StopEffect("Obstacle_Teslar_Field");
		}
	}
}
