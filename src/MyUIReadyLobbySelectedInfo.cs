/*
 * Moves the panel between two inspector-set local positions on the enable and disable hooks.
 */
using UnityEngine;

public class MyUIReadyLobbySelectedInfo : MyUI
{
	[SerializeField]
	private Vector3	_enabledPos;
	
	[SerializeField]
	private Vector3 _disabledPos;
	
	protected override void OnMyEnable()
	{
		transform.localPosition = _enabledPos;
	}
	
	protected override void OnMyDisable()
	{
		transform.localPosition = _disabledPos;
	}
}
