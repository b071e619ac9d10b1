/*
 * Adds a gravity-free mode on top of the fly mover. While it is on, only the horizontal move at
 * SpeedX and the ceiling check run, and force and vertical speed are left untouched. Stopping
 * calls OnInit, so the next speed measurement starts from the current position.
 */
using UnityEngine;

public class GravityFreeMoveController : FlyMoveController
{
	private bool _isGravityFree;

	public void StartGravityFreeState()
	{
		_isGravityFree = true;
	}

	public void StopGravityFreeState()
	{
		_isGravityFree = false;
		OnInit();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		_isGravityFree = false;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		_isGravityFree = false;
	}

	protected override void OnMyUpdate()
	{
		if (!_isGravityFree)
		{
			base.OnMyUpdate();
			return;
		}
		Vector3 motion = new Vector3(SpeedX, 0f, 0f);
		base.CharacterController.Move(motion * Time.deltaTime);
		CheckLimitToHigh();
	}
}
