/*
 * Effect unit backed by a pooled object. Play takes an instance by name from MyPoolManager, places
 * it, and enables the pool object and then the effect. It passes a callback that hands the object
 * back to the pool when the effect disables.
 */
using System;
using UnityEngine;

[Serializable]
public class NoneSpriteEffectUnit : ATransformEffectUnit
{
	public string EffectName
	{
		get
		{
			return _effectName;
		}
	}
	
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
		MyPoolObject myPoolObject = MyPoolManager.Instance.GetObject(EffectName);
		
		_effect = myPoolObject.GetComponent<AEffect>();

	    SetTransform(owner, cameraContainer, _effect.transform);

		myPoolObject.Enable();
		
		_effect.Enable(OnDisableEffect);
	}
	
	protected override void OnStop()
	{
		_effect.Stop();
	}

	public override bool IsPlaying()
	{
		return _effect.IsEnabled();
	}
	
	private void OnDisableEffect()
	{
		MyPoolObject myPoolObject = _effect.GetComponent<MyPoolObject>();
		
		MyPoolManager.Instance.ReturnObject(myPoolObject);
	}
	
	[SerializeField]
	private string _effectName;
	
	private AEffect _effect;
}
