/*
 * Effect unit that plays a named clip through AudioController and keeps the returned audio object
 * so IsPlaying and OnStop can query and stop it.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioEffectUnit : AEffectUnit
{
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
        _audioObject = AudioController.Play(_audioName);
	}

	public AudioObject AudioObject
	{
		get
		{
			return _audioObject;
		}
	}

	protected override void OnStop()
	{
		// An exception from stopping by name is swallowed so the held audio object is still
		// stopped and cleared.
		try
		{
            AudioController.Stop(_audioName);
		}
		catch (Exception)
		{
		}
		
		if (null == _audioObject)
		{
			return;
		}
		
		_audioObject.Stop();
		_audioObject = null;
	}

	public override bool IsPlaying()
	{
		if (null == _audioObject)
		{
			return false;
		}
		else
		{
			return _audioObject.IsPlaying();
		}
	}
	
	[SerializeField]
	private string _audioName;
	
	private AudioObject _audioObject;
}
