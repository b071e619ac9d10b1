/*
 * Once Init supplies a target, this object is placed at the target's world position plus a fixed
 * offset every frame.
 */
using UnityEngine;

public class LinkTransform : MonoBehaviour 
{
	private Transform _targetTransform;
	private Vector3 _offset;

	#region methods
	public void Init(Transform targetTransform, Vector3 offset)
	{
		_targetTransform = targetTransform;
		_offset = offset;
	}
	
	void Update () 
	{
		if (null == _targetTransform)
			return;
		transform.position = _targetTransform.position + _offset;
	}	
	#endregion
}
