/*
 * This moves the UI root between a configured enabled position and a configured disabled position,
 * through the base class's enable and disable hooks or directly through the Immediate methods.
 */
using UnityEngine;

public class MyUIRoot : MyUI 
{
	#region fields
	[SerializeField] Camera _uiMainCamera;
	[SerializeField] Vector3 _enablePos;
	[SerializeField] Vector3 _disablePos;
	#endregion
	#region accessor
	public Camera  UIMainCamera
	{
		get
		{
			return _uiMainCamera;
		}
	}
	#endregion
	#region methods
	protected override void OnMyEnable() 
	{
		transform.localPosition = _enablePos;
	}

	protected override void OnMyDisable() 
	{
		transform.localPosition = _disablePos;
	}

	public void EnableImmediate()
	{
		transform.localPosition = _enablePos;
	}
	
	public void DisableImmediate()
	{
		transform.localPosition = _disablePos;
	}
	#endregion
	
}
