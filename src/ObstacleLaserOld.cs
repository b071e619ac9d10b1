/*
 * Runs a timed laser attack with tk2d sprites. On enable, the laser is attached to the camera
 * container at _startPosition, and a coroutine steps through in, search, charge and fire phases,
 * each with its clip and configured wait. The beam is a separate sprite whose renderer and
 * collider are switched on only for the fire phase, so it can hit only then. After firing, the out
 * clip plays and the obstacle disables itself from that clip's completion callback rather than
 * from a timer. While in or search, Update keeps the laser at the character's height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleLaserOld : Obstacle
{
	private enum State
	{
		none,
		laserIn,
		laserSearch,
		laserCharge,
		laserFire,
		laserExplosion,
		laserOut
	}

	// test
	[SerializeField] private bool _testEnable;

	[SerializeField] private tk2dAnimatedSprite _bodySprite;
	[SerializeField] private tk2dAnimatedSprite _beamSprite;

	// durations
	[SerializeField] private float _inDuration;
	[SerializeField] private float _searchDuration;
	[SerializeField] private float _chargeDuration;
	[SerializeField] private float _fireDuration;
	[SerializeField] private float _explosionDuration;
	[SerializeField] private float _beamScaleDuration;
	[SerializeField] private float _beamScaleMax;

	// anim names
	[SerializeField] private string _inAnimName;
	[SerializeField] private string _searchAnimName;
	[SerializeField] private string _chargeAnimName;
	[SerializeField] private string _fireAnimName;
	[SerializeField] private string _fireBeamAnimName;
	[SerializeField] private string _explosionAnimName;
	[SerializeField] private string _outAnimName;

	[SerializeField] private Vector3 _startPosition;

	private State _state;

	private void Start ()
	{
		if ( _testEnable )
		{
			this.Enable();
		}
	}

	protected override void OnMyEnable()
	{
		base.OnMyEnable();

		StartCoroutine("StartSequence");
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		// Clearing the callback stops a still-playing out clip from calling Disable again after
		// the obstacle is already off.
		this._bodySprite.animationCompleteDelegate = null;

		// Stopped by name to match the string StartCoroutine in OnMyEnable.
		StopCoroutine("StartSequence");

		this._state = State.none;

		this._bodySprite.renderer.enabled = false;
		this._beamSprite.renderer.enabled = false;
		this._beamSprite.collider.enabled = false;
	}

	private IEnumerator StartSequence()
	{
		if ( null != Play.Instance )
		{
			// Parenting makes _startPosition a local offset from the camera container; without a
			// Play instance the position is left unchanged.
			this.transform.parent = Play.Instance.MainCameraContainerTransform;
			this.transform.localPosition = this._startPosition;
		}

		this._bodySprite.renderer.enabled = true;
		// The beam is reset here as well as in OnMyDisable, so every run starts with it hidden and
		// unable to collide.
		this._beamSprite.renderer.enabled = false;
		this._beamSprite.collider.enabled = false;

		this._state = State.laserIn;
		this._bodySprite.Play(this._inAnimName);
		yield return new WaitForSeconds(this._inDuration);

		this._state = State.laserSearch;
		this._bodySprite.Play(this._searchAnimName);
		yield return new WaitForSeconds(this._searchDuration);

		this._state = State.laserCharge;
		this._bodySprite.Play(this._chargeAnimName);
		yield return new WaitForSeconds(this._chargeDuration);

		this._state = State.laserFire;
		Play.Instance.EffectController.PlayEffect("Obstacle_Laser", null);
		this._bodySprite.Play(this._fireAnimName);
		// Renderer and collider are switched together, so the beam can only hit while it is
		// visible.
		this._beamSprite.renderer.enabled = true;
		this._beamSprite.collider.enabled = true;
		this._beamSprite.Play(this._fireBeamAnimName);
		yield return new WaitForSeconds(this._fireDuration);

		this._state = State.laserOut;
		// The beam is turned off before the out clip, so nothing is hit during the retreat.
		this._beamSprite.renderer.enabled = false;
		this._beamSprite.collider.enabled = false;
		this._bodySprite.Play(this._outAnimName);
		// Set after Play; when the out clip completes, OnAnimationComplete disables the obstacle.
		// That ends the run, and no wait is used for this phase.
		this._bodySprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.OnAnimationComplete);
	}

	private void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		this.Disable();
	}

	private void Update()
	{
		switch( this._state )
		{
		case State.laserIn:
		case State.laserSearch:
			this.UpdateSearch();
			break;
		}
	}

	private void UpdateSearch()
	{
		if ( null == Play.Instance )
		{
			return;
		}

		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		Vector3 myPosition = this.transform.position;

		// Only y follows the character; x and z keep the laser's own world position.
		myPosition.y = character.transform.position.y;

		this.transform.position = myPosition;
	}
}
