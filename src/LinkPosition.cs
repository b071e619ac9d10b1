/*
 * Once Init supplies a target, this copies the target's world x onto this object every frame. The
 * chosen mode decides what else happens.
 */
using UnityEngine;

public class LinkPosition : MonoBehaviour 
{
	private Transform _targetTransform;
	private Vector3 _offset;
	#region fields
	public enum TransformMoveType{
		x,
		y,
		z,
	}
	[SerializeField] private TransformMoveType _mType;
	#endregion
	#region accessor
	public TransformMoveType MoveType
	{
		get{
			return _mType;
		}
		set{
			_mType = value;
		}
	}
    #endregion

	#region methods
	public void Init(Transform targetTransform, Vector3 offset)
	{
		_targetTransform = targetTransform;
		_offset = offset;
	}
	
	void Update () 
	{
		if (null == _targetTransform)
		{
			return;
		}
		switch (_mType) {
		case TransformMoveType.x:			
			transform.position = new Vector3(_targetTransform.position.x, transform.position.y, transform.position.z);				
			break;
		// In y and z modes the offset is added to this object's own position every frame, not to
		// the target's. A non-zero offset therefore keeps moving the object at a rate that depends
		// on frame rate.
		case TransformMoveType.y:
			transform.position = new Vector3(_targetTransform.position.x, transform.position.y + _offset.y, transform.position.z);
			break;
		case TransformMoveType.z:
			transform.position = new Vector3(_targetTransform.position.x, transform.position.y, transform.position.z + _offset.z);
			break;
		}
	}	
	#endregion
}
