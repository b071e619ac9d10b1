/*
 * Enables the patrol check but never moves the minion, so it waits until the base detection ends
 * the patrol.
 */
using UnityEngine;

public class MinionNoPatrolController : AMinionPatrolController {
	public MinionNoPatrolController() {
	}

	protected override void OnRun() {
		EnablePatrol();
	}

	protected override void OnPatrolUpdate() {
	}
}
