/*
 * Runs a timed laser attack as a coroutine. Once enabled, the laser is attached to the main camera
 * container at _startPosition, so it moves with the view. It then steps through in, search,
 * charge, fire and out phases; each plays its bone animation and waits its configured duration,
 * and the last one disables the obstacle. During the in and search phases Update keeps the laser
 * at the current character's height. Firing plays a sound and spawns a beam collider effect on the
 * laser; disabling stops the sequence, resets the state and hides the body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleLaser : Obstacle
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

	[SerializeField] private SmoothMoves.BoneAnimation _bodySprite;

	// durations
	[SerializeField] private float _inDuration;
	[SerializeField] private float _searchDuration;
	[SerializeField] private float _chargeDuration;
	[SerializeField] private float _fireDuration;
	[SerializeField] private float _explosionDuration;
	[SerializeField] private float _outDuration;

	// anim names
	[SerializeField] private string _inAnimName;
	[SerializeField] private string _searchAnimName;
	[SerializeField] private string _chargeAnimName;
	[SerializeField] private string _fireAnimName;
	[SerializeField] private string _explosionAnimName;
	[SerializeField] private string _outAnimName;

	[SerializeField] private Vector3 _startPosition;

	// collider effect
	[SerializeField] private string _beamColliderEffectName;

	// sound name
	[SerializeField] private string _fireSoundEffectName;

	/// <summary>
	/// Read by Update; only laserIn and laserSearch make the laser follow the character vertically,
	/// and every other value leaves its position alone.
	/// </summary>
	private State _state;

	/// <summary>
	/// With _testEnable set in the inspector, the obstacle starts itself without being spawned by a
	/// trigger.
	/// </summary>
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

		// Started by name so that OnMyDisable can stop this exact sequence with the string
		// overload of StopCoroutine.
		StartCoroutine("StartSequence");
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		// StopCoroutine with a string only halts coroutines started with the string overload,
		// which is why OnMyEnable starts it by name.
		StopCoroutine("StartSequence");

		this._state = State.none;

		this._bodySprite.renderer.enabled = false;
	}

	private IEnumerator StartSequence()
	{
		// Without a Play instance the laser stays where it was placed; with one, _startPosition is
		// taken relative to the camera container.
		if ( null != Play.Instance )
		{
			this.transform.parent = Play.Instance.MainCameraContainerTransform;
			this.transform.localPosition = this._startPosition;
		}

		this._bodySprite.renderer.enabled = true;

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

		// The beam collider effect is given this transform, so it is tied to the laser body rather
		// than to the world.
		Play.Instance.EffectController.PlayEffect(_beamColliderEffectName, null, this.transform, false);

		yield return new WaitForSeconds(this._fireDuration);

		// The out phase plays no animation; it only waits _outDuration before Disable ends the
		// run.
		this._state = State.laserOut;
		yield return new WaitForSeconds(this._outDuration);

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

		// Only y is copied from the character; x and z keep the laser's own world position.
		myPosition.y = character.transform.position.y;

		this.transform.position = myPosition;
	}
}
