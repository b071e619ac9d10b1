/*
 * Walks a minion back and forth at a random speed picked when Run starts. It turns around each
 * time one leg's time is used up. The base class ends the patrol once the character comes in
 * range.
 */
using UnityEngine;

public class MinionNormalPatrolController : AMinionPatrolController {
	private int _direction = -1;

	private float _elapsedTime = 0f;
	private float _patrolDuration = 0f;
	private float _patrolSpeed = 0f;

	public MinionNormalPatrolController() {
	}

	protected override void OnRun() {
		EnablePatrol();

		_patrolSpeed = Random.Range(Owner.DataController.PatrolSpeedMin, Owner.DataController.PatrolSpeedMax);
		// Time for one leg: PatrolRange 4 at speed 2 gives 2 seconds before turning.
		_patrolDuration = Owner.DataController.PatrolRange / _patrolSpeed;

		// Start with Left
		_direction = -1;
		StartPatrol();
	}

	private void StartPatrol() {
		_elapsedTime = 0f;

		float speedX = _patrolSpeed * _direction;
		Owner.MoveController.SetCurrSpeedX(speedX);
		// if speed is plus, move to right
		if(0f < speedX) {
			Owner.MoveController.LookRight();
		}
		else {
			// else, move to left
			Owner.MoveController.LookLeft();
		}
	}
	
	protected override void OnPatrolUpdate() {
		if(_elapsedTime >= _patrolDuration) {
			_direction *= -1;
			StartPatrol();

			return;
		}

		_elapsedTime += Time.deltaTime;
	}
}
