/*
 * Plays the serialized audio name through AudioController as soon as the component starts. It
 * keeps the returned handle so the sound can be stopped or queried later.
 */
using UnityEngine;

public class PopupSoundController : MonoBehaviour
{
	[SerializeField]
	private string _audioName;

	private AudioObject _audioObject;

	private void Start()
	{
		this.OnPlay();
	}

	public void OnPlay()
	{
		this._audioObject = AudioController.Play(this._audioName, 1f, 0f, 0f);
	}

	public AudioObject AudioObject
	{
		get
		{
			return this._audioObject;
		}
	}

	public void OnStop()
	{
		if (null == this._audioObject)
		{
			return;
		}
		this._audioObject.Stop();
		// Dropping the handle makes later OnStop calls no-ops and makes IsPlaying return false.
		this._audioObject = null;
	}

	public bool IsPlaying()
	{
		return !(null == this._audioObject) && this._audioObject.IsPlaying();
	}
}
