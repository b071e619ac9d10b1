/*
 * An invisible trigger: its renderers are hidden at init, and its collision detector calls
 * OnMyTriggerEnter on contact. It then creates and enables a rocket obstacle and disables itself.
 * Enabling and disabling this trigger also switch the detector.
 */
using UnityEngine;

public class TriggerRocketType1 : MyInGameObject
{
	[SerializeField] CollisionDetector _collisionDetector = null;
	[SerializeField] Renderer[] _renderers = null;
	[SerializeField] ObstacleRocketType1 _obstacleRocketType1Asset = null;

	protected override void OnInit ()
	{
		base.OnInit ();

		foreach (var a in _renderers)
		{
			a.enabled = false;
		}

		_collisionDetector.OnTriggerEnterDel = new DelegateCollider (OnMyTriggerEnter);

	}

	protected override void OnMyEnable ()
	{
		base.OnMyEnable ();
		_collisionDetector.Enable ();
	}
	
	protected override void OnMyDisable ()
	{
		base.OnMyDisable ();
		_collisionDetector.Disable ();
	}

	void OnMyTriggerEnter(Collider collider)
	{
		// A new instance is created from the asset with Instantiate each time, rather than taken
		// from the pool.
		ObstacleRocketType1 obs = (ObstacleRocketType1)GameObject.Instantiate (_obstacleRocketType1Asset);
		obs.Enable ();
		Disable ();
	}
}
