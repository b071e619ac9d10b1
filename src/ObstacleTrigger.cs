/*
 * Marks a spot that spawns an obstacle when the character touches it. Trigger-enter events arrive
 * through a CollisionDetector. A hit from the character layer disables the collider, takes the
 * named obstacle from the pool, adds it under the tile root, enables it and passes it to the
 * positioner. Other colliders go to the OnMyTriggerEnter hook, and subclasses can react to a
 * character hit through OnMyCharacterHit.
 */
using UnityEngine;

public class ObstacleTrigger : MyInGameObject
{
	[SerializeField] private CollisionDetector _collisionDetector;

	[SerializeField] private Collider _collider;
	[SerializeField] private Renderer[] _renderers;

	[SerializeField] private string _obstacleName;
	[SerializeField] private AObstaclePositioner _obstaclePositioner;

	protected Collider Collider
	{
		get
		{
			return this._collider;
		}
	}

	protected Renderer[] Renderers
	{
		get
		{
			return this._renderers;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();

		// The detector is optional; without one, no trigger events reach this object through it.
		if ( null != _collisionDetector )
		{
			this._collisionDetector.OnTriggerEnterDel = this.OnTriggerEnter;
		}
	}

	protected override void OnMyEnable()
	{
		base.OnMyEnable();

		this._collider.enabled = true;
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		this._collider.enabled = false;

		foreach ( Renderer renderer in this._renderers )
		{
			renderer.enabled = false;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Character hits are handled here and never reach OnMyTriggerEnter.
		if ( LayerMask.NameToLayer(Common.LayerNameCharacter) == other.gameObject.layer )
		{
			this.OnCharacterHit();
			return;
		}

		this.OnMyTriggerEnter(other);
	}

	protected virtual void OnMyTriggerEnter(Collider other)
	{
	}

	private void OnCharacterHit()
	{
		// Turning the collider off first lets the character set this spot off only once until it
		// is enabled again.
		this._collider.enabled = false;

		MyPoolObject poolObject = Play.Instance.PoolManager.GetObject(this._obstacleName);
		Play.Instance.TileRoot.AddChild(poolObject);

		Obstacle obstacle = poolObject.GetComponent<Obstacle>();
		// The obstacle is enabled before the positioner runs. Placement and parenting therefore
		// come after the obstacle's own enable logic, including the synchronous start of any
		// coroutine it launches.
		obstacle.Enable();

		this._obstaclePositioner.SetPositionObstacle(this, obstacle);

		this.OnMyCharacterHit();
	}

	protected virtual void OnMyCharacterHit()
	{
	}
}
