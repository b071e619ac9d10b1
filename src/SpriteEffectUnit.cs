/*
 * Pooled-effect unit: each play takes an instance named by EffectName from MyPoolManager, places
 * it, enables it, and registers a callback that returns it to the pool when the effect disables.
 * Stop asks a held effect to stop. The return path logs an error if the instance has no pool
 * component, and skips the return once the pool manager is gone.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteEffectUnit : ATransformEffectUnit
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
		if (null != _effect)
		{
			_effect.Stop();
		}
	}

	public override bool IsPlaying()
	{
		return _effect.IsEnabled();
	}
	
	private void OnDisableEffect()
	{
		MyPoolObject myPoolObject = _effect.GetComponent<MyPoolObject>();
		
		if (null == myPoolObject)
		{
			Debug.LogError("SpriteEffectUnit disable error. " + _effect);
			return;
		}
		
		if (null != MyPoolManager.Instance)
		{
			MyPoolManager.Instance.ReturnObject(myPoolObject);
		}
	}
	
	[SerializeField]
	private string _effectName;
	
	private AEffect _effect;
}
