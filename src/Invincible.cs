/*
 * Switches a bone animation to its hit clip whenever anything enters the trigger, then back to the
 * normal clip. The return happens on an "End" user trigger from the hit clip or when an Invoke set
 * to the hit clip's length fires, and either path plays the normal clip.
 */
using UnityEngine;
using SmoothMoves;

public class Invincible : MonoBehaviour
{
	[SerializeField]
	private BoneAnimation _boneAnimation;
	
	[SerializeField]
	private string _normalAnimationName;
	
	[SerializeField]
	private string _hitAnimationName;
	
	private void Awake()
	{
		_boneAnimation.RegisterUserTriggerDelegate(OnUserTriggerEvent);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		_boneAnimation.Play(_hitAnimationName);
		
		// The clip's length, looked up by name, sets when the fallback switch back to the normal
		// clip runs.
		Invoke("OnCompleteAnimation", _boneAnimation[_hitAnimationName].length);
	}
	
	private void OnUserTriggerEvent(UserTriggerEvent triggerEvent)
	{
		if (triggerEvent.tag == "End" && triggerEvent.animationName == _hitAnimationName)
		{
			_boneAnimation.Play(_normalAnimationName);
		}
	}
	
	private void OnCompleteAnimation()
	{
		_boneAnimation.Play(_normalAnimationName);
	}
}
