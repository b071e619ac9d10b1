/*
 * Places an obstacle on land ahead of the trigger. It casts rays along the positioner's down axis
 * from screen height, starting _offsetX to the right of the trigger and stepping further right
 * until one hits the land layer.
 */
using UnityEngine;

public class ObstaclePositionerLand : AObstaclePositioner
{
	[SerializeField] private float _offsetX = 600f;
	[SerializeField] private float _searchIntervalX = 20f;
	[SerializeField] private int _searchCountMax = 10;

	protected override void OnSetPositionObstacle(ObstacleTrigger trigger, Obstacle obstacle)
	{
		Vector3 rayPosition = new Vector3(trigger.transform.position.x + this._offsetX, Common.ScreenHeight, trigger.transform.position.z);

		// Bit mask that limits the raycast to the land layer alone.
		int layerMask = 1 << LayerMask.NameToLayer(Common.LayerNameLand);

		for ( int i = 0; i < _searchCountMax; i++ )
		{
			Ray ray = new Ray(rayPosition, -this.transform.up);
			RaycastHit hit;

			// The ray length of twice the screen height lets it reach ground below the screen.
			// With the defaults, up to 10 rays are cast at offsets 600, 620 … 780; if none hits,
			// the obstacle keeps its position and a warning is logged.
			if ( Physics.Raycast(ray, out hit, Common.ScreenHeight * 2f, layerMask) )
			{
				obstacle.transform.position = hit.point;
				return;
			}

			rayPosition.x += this._searchIntervalX;
		}

		Debug.LogWarning("ObstaclePositionerLand couldn't find position.");
	}
}
