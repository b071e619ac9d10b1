using UnityEngine;

/// <summary>
/// Places an obstacle at a fixed offset in either the trigger's or the camera container's local
/// space. It then reparents the obstacle to nothing, to the trigger or to the camera container,
/// chosen independently of the offset space.
/// </summary>
public class ObstaclePositionerNormal : AObstaclePositioner
{
	public enum ChildType
	{
		none,
		childOfOwner,
		childOfCameraContainer
	}

	public enum OffsetType
	{
		offsetByOwner,
		offsetByCameraContainer,
	}

	[SerializeField] private ChildType _childType;

	[SerializeField] private OffsetType _offsetType;
	[SerializeField] private Vector3 _offset;

	protected override void OnSetPositionObstacle(ObstacleTrigger trigger, Obstacle obstacle)
	{
		// set position

		switch ( this._offsetType )
		{
		case OffsetType.offsetByOwner:
			// TransformPoint applies the trigger's position, rotation and scale to _offset, so the
			// offset is expressed in the trigger's local space.
			obstacle.transform.position = trigger.transform.TransformPoint(this._offset);
			break;
		case OffsetType.offsetByCameraContainer:
			obstacle.transform.position = Play.Instance.MainCameraContainerTransform.TransformPoint(this._offset);
			break;
		}

		// set parent

		switch ( this._childType )
		{
		// Assigning parent keeps the world position set above, so this switch only decides what
		// the obstacle moves with afterwards; none detaches it to the scene root.
		case ChildType.none:
			obstacle.transform.parent = null;
			break;
		case ChildType.childOfOwner:
			obstacle.transform.parent = trigger.transform;
			break;
		case ChildType.childOfCameraContainer:
			obstacle.transform.parent = Play.Instance.MainCameraContainerTransform;
			break;
		}
	}
}
