/*
 * Public entry point that forwards to a subclass override, which places a spawned obstacle
 * relative to the trigger that spawned it.
 */
using UnityEngine;

public abstract class AObstaclePositioner : MonoBehaviour
{
	public void SetPositionObstacle(ObstacleTrigger trigger, Obstacle obstacle)
	{
		this.OnSetPositionObstacle(trigger, obstacle);
	}

	protected abstract void OnSetPositionObstacle(ObstacleTrigger trigger, Obstacle obstacle);
}
