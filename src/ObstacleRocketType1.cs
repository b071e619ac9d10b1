/*
 * Runs a rocket attack as a chain of part components. On enable it attaches itself at the camera
 * container's origin, hides the later parts and starts the search part. The end callback of search
 * starts caution, caution's starts path, and path's launches the projectile, whose end destroys
 * the whole object. Each part signals completion through a DefaultDelegate, so this class keeps no
 * timers of its own; disabling turns all four parts off.
 */
using UnityEngine;

public class ObstacleRocketType1 : Obstacle
{
	enum State
	{
		none,
		search,
		caution,
		path,
		projectile
	}

	// parts
	[SerializeField] private ObstacleRocketType1Search _search;
	[SerializeField] private ObstacleRocketType1Caution _caution;
	[SerializeField] private ObstacleRocketType1Path _path;
	[SerializeField] private ObstacleRocketType1Projectile _projectile;

	// durations
	[SerializeField] private float _searchDuration;
	[SerializeField] private float _cautionDuration;
	[SerializeField] private float _pathDuration;
	[SerializeField] private float _projectileEndX;

	[SerializeField] private CollisionDetector _collisionDetector;

	private State _state;

	protected override void OnMyEnable()
	{
		base.OnMyEnable();

		// Trigger-enter events from the collision detector are routed to OnMyTriggerEnter.
		this._collisionDetector.OnTriggerEnterDel = new DelegateCollider(this.OnMyTriggerEnter);

		this.transform.parent = Play.Instance.MainCameraContainerTransform;
		this.transform.localPosition = Vector3.zero;

		this._caution.Disable();
		this._path.Disable();
		this._projectile.Disable();

		// Search receives this transform so it can move the whole rocket vertically while it
		// searches.
		this._search.Run(this.transform, this._searchDuration, this.OnEndSearch);
	}

	private void OnEndSearch()
	{
		this._caution.Run(this._cautionDuration, this.OnEndCaution);
	}

	private void OnEndCaution()
	{
		this._path.Run(this._pathDuration, this.OnEndPath);
	}

	private void OnEndPath()
	{
		this._projectile.Run(this._projectileEndX, this.OnEndProjectile);
	}

	private void OnEndProjectile()
	{
		// The object is destroyed instead of disabled, so this instance is not reused after a full
		// run.
		Destroy(this.gameObject);
	}

	protected override void OnMyDisable()
	{
		base.OnMyDisable();

		this._search.Disable();
		this._caution.Disable();
		this._path.Disable();
		this._projectile.Disable();
	}
}
