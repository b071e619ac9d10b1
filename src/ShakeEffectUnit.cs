/*
 * Effect unit that shakes the owner with iTween for the configured amount and duration. It saves
 * the owner's local position before the shake so OnCompleteShake can put it back. IsPlaying
 * reports false whether or not a shake is running.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeEffectUnit : AEffectUnit
{
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
		_owner = owner;
		_originalPos = _owner.localPosition;
		
		iTween.ShakePosition(owner.gameObject, iTween.Hash("amount", _amount, 
	                                               	"time", _duration, 
	                                                "oncomplete", "OnCompleteShake",
	                                                "islocal", false, 
	                                                "looktarget", true));
	}
	
	private void OnCompleteShake()
	{
		Debug.Log("OnCompleteShake");
		
		_owner.localPosition = _originalPos;
	}
	
	public override bool IsPlaying()
	{
		return false;
	}

	[SerializeField]
	private Vector3 _amount;
	
	[SerializeField]
	private float _duration;
	
	private Vector3 _originalPos;

	private Transform _owner;
}
