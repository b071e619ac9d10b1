using UnityEngine;

public class MyUI : MonoBehaviour
{
	#region Inspector Settings

	/// <summary>
	/// 	Target to receive events sent by this object.
	/// </summary>
	[SerializeField] GameObject	_messageTarget;	// 버튼이벤트메세지(OnClick, OpenInventory....)가 실행될 target object

	#endregion


	#region Member Variables

	protected bool	_isEnabled = true;

	#endregion


	#region Properties

	// Higher-level access to the above parameters.
	public GameObject MessageTarget	{ get { return _messageTarget; } set { _messageTarget = value; } }
	public bool IsEnabled	{ get { return _isEnabled; } }

	#endregion


	// Enable/Disbale 처리
	#region Enabling/Disabling Methods

	public void Enable()
	{
		// The flag is set before the virtual hook runs, so an override of OnMyEnable already sees
		// IsEnabled as true.
		_isEnabled = true;
		OnMyEnable();
	}
	protected virtual void OnMyEnable()
	{
		gameObject.SetActive(true);
	}
	public void Disable()
	{
		// Cleared before OnMyDisable for the same reason, so overrides see IsEnabled as false.
		_isEnabled = false;
		OnMyDisable();
	}
	protected virtual void OnMyDisable()
	{
		gameObject.SetActive(false);
	}

	#endregion
}
