/*
 * Attaches itself at the camera container's origin, waits the warp-zone and then the target
 * duration, and launches its projectile. When the projectile reports completion, the object is
 * handed back to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleRocketType2 : Obstacle
{
	// test
	[SerializeField] private bool _testEnable;

	[SerializeField] private ObstacleRocketType2Projectile _projectile;

	[SerializeField] private float _warpZoneDuration;
	[SerializeField] private float _targetDuration;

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

		// The projectile is reset to disabled first, so it cannot move before the sequence
		// launches it.
		this._projectile.Disable();

		StartCoroutine("StartSequence");
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		this._projectile.Disable();

		// Stopped by name to match the string StartCoroutine in OnMyEnable.
		StopCoroutine("StartSequence");
	}

	private IEnumerator StartSequence()
	{
		if ( null != Play.Instance )
		{
			this.transform.parent = Play.Instance.MainCameraContainerTransform;
			this.transform.localPosition = Vector3.zero;
		}

		// The two waits add up; for example, 1 and 0.5 seconds give 1.5 seconds before launch.
		yield return new WaitForSeconds(this._warpZoneDuration);

		yield return new WaitForSeconds(this._targetDuration);

		this._projectile.Run(this.OnEndProjectileRun);
	}

	private void OnEndProjectileRun()
	{
		if ( null != Play.Instance )
		{
			// Returned through its MyPoolObject component; without a Play instance nothing is
			// returned.
			Play.Instance.PoolManager.ReturnObject(this.GetComponent<MyPoolObject>());
		}
	}
}
