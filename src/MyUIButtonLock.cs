/*
 * This locks or unlocks a button by switching its enabled state, collider, lock sprite and message
 * sender together. Unlock reverses each step of Lock.
 */
using UnityEngine;

public class MyUIButtonLock : MonoBehaviour 
{
	[SerializeField] private UIButton _button;
	[SerializeField] private Collider _buttonCollider;
	[SerializeField] private UISprite _lockSprite;
    [SerializeField] private UIButtonMessage _Message; 

	#region methods
	public void Lock()
	{
		if (null != _button) {
			_button.isEnabled = false;
		}
		// Unlike the other parts, the collider has no null check, so it must be assigned.
		_buttonCollider.enabled = false;
        if (null != _lockSprite) {
			_lockSprite.enabled = true;
		}
        if (null != _Message)
        {
            _Message.enabled = false;
        }
	}
	
	public void Unlock()
	{
		if (null != _button) {
			_button.isEnabled = true;
		}
		_buttonCollider.enabled = true;
		if (null != _lockSprite) {
			_lockSprite.enabled = false;
		}
        if (null != _Message)
        {
            _Message.enabled = true;
        }
	}	
	#endregion
}
