/*
 * Base for one configurable effect step. Subclasses implement OnPlay and may override OnInit,
 * OnStop and IsPlaying. Play stores the end callback before starting, so a subclass can call
 * EndPlay, which passes the unit's serialized name to that callback.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class AEffectUnit
{
	public string Name
	{
		get
		{
			return _name;
		}
	}
	
	public float Delay
	{
		get
		{
			return _delay;
		}
	}
	
	/// <summary>
	/// Shallow copy: the clone shares every reference field, including the stored end callback,
	/// with the source unit.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void Init()
	{
		OnInit();
	}
	
	protected virtual void OnInit()
	{
		
	}

	public virtual bool IsPlaying()
	{
		return false;
	}
	
	public void Play(Transform owner, Transform cameraContainer, DelegateString onEndPlayDel)
	{
		_onEndPlayDel = onEndPlayDel;
		
		OnPlay(owner, cameraContainer);
	}
	
	protected abstract void OnPlay(Transform owner, Transform cameraContainer);
	
	protected void EndPlay()
	{
		if (_onEndPlayDel != null)
		{
			_onEndPlayDel(_name);
		}
	}
	
	public void Stop()
	{
		OnStop();
	}
	
	protected virtual void OnStop()
	{
		
	}
	
	[SerializeField]
	private string _name;

	[SerializeField]
	private float _delay;
	
	private DelegateString _onEndPlayDel = null;
}
