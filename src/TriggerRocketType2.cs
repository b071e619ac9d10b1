/*
 * An invisible trigger: its renderers are hidden at init, and its collision detector calls back on
 * contact. The callback takes the named obstacle from the pool, enables it, and disables this
 * trigger. Enabling and disabling also switch the detector on and off.
 */
using UnityEngine;

public class TriggerRocketType2 : MyInGameObject
{
	[SerializeField] CollisionDetector _collisionDetector = null;
	[SerializeField] Renderer[] _renderers = null;
	[SerializeField] string _obstacleName = null;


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
		// Any collider entering counts, with no layer check. The pooled object must carry a
		// MyInGameObject component, because the result of GetComponent is used without a null
		// check.
		MyPoolObject poolObj = Play.Instance.PoolManager.GetObject (_obstacleName);
		MyInGameObject myInGameObj = poolObj.GetComponent <MyInGameObject> ();
		myInGameObj.Enable ();
		Disable ();
	}
}
