/*
 * Schedules and tracks effect playback. PlayEffect puts a copy of a named effect into a pending
 * list. MyUpdate counts each pending entry's remaining time down, starts it when the time reaches
 * zero, and moves it to a playing list. An entry leaves the playing list once its unit reports
 * that it has stopped. StopEffect stops the first entry with a matching name in each list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonEffectController : MonoBehaviour 
{
	[SerializeField] EffectDataController _effectDataController;
	[SerializeField] GameObjectEffectUnit[] _gameObjectEffectUnits;

	List <PlayEffectInfo> _playEffectInfos = new List<PlayEffectInfo> ();
	List <PlayEffectInfo> _playingEffectInfos = new List <PlayEffectInfo> ();

	public void MyUpdate ()
	{

		// Both loops run backwards, so RemoveAt never shifts an index that is still to be visited.
		for (var i = _playingEffectInfos.Count - 1; i >= 0; i--)
		{
			var playEffectInfo = _playingEffectInfos [i];

			if (playEffectInfo.EffectUnit.IsPlaying () == false)
			{
				_playingEffectInfos.RemoveAt (i);
			}
		}

		for ( var i = _playEffectInfos.Count -1; i >= 0; i-- )
		{
			var info = _playEffectInfos [i];

			info.RemainTime -= Time.deltaTime;

			if ( info.RemainTime <= 0.0f )
			{
				_playingEffectInfos.Add (info);
				_playEffectInfos.RemoveAt ( i );

				Transform ownerTransform = null;

				// The owner falls back from the entry's own transform to the current character's
				// transform, and otherwise to null.
				if( null != info.OwnerTransform)
				{
					ownerTransform = info.OwnerTransform;
				}
				else if ( null != Play.Instance.PlayCharacterManager.CurrCharacter )
				{
					ownerTransform = Play.Instance.PlayCharacterManager.CurrCharacter.transform;
				}

				info.EffectUnit.Play ( ownerTransform,
				                      Play.Instance.MainCameraContainerTransform,
				                      info.OnEndPlayDel
				);
			}		
		}
	}

	public void PlayEffect (string name, DelegateString onEndPlayDel, Transform ownerTransform, bool playNow = false)
	{
		Debug.Log (name);
		
		var effectUnit = _effectDataController.GetEffectUnit (name);

		if (null != effectUnit)
		{
			// Cloning keeps per-play state off the shared template held by the data controller.
			effectUnit = (AEffectUnit)effectUnit.Clone ();
			var playEffectInfo = new PlayEffectInfo (effectUnit, onEndPlayDel);
			playEffectInfo.OwnerTransform = ownerTransform;
			_playEffectInfos.Add (playEffectInfo);

			if (true == playNow)
			{
				effectUnit.Play (ownerTransform,
				                 Play.Instance.MainCameraContainerTransform,
				                 onEndPlayDel
				);
			}
		}
	}

	public void PlayEffect (string name, DelegateString onEndPlayDel = null)
	{		
		var effectUnit = _effectDataController.GetEffectUnit (name);

		if (null != effectUnit)
		{
			effectUnit = (AEffectUnit)effectUnit.Clone ();
			_playEffectInfos.Add (new PlayEffectInfo (effectUnit, onEndPlayDel));
		}
		else
		{
			// GameObject units are a fallback used when no data-driven effect has this name. They
			// are queued as they are, without cloning.
			foreach (var unit in _gameObjectEffectUnits)
			{
				if (unit.Name == name)
				{
					_playEffectInfos.Add (new PlayEffectInfo (unit, onEndPlayDel));
					return;
				}
			}	
		}
	}

	public void StopEffect (string name)
	{
		// Removing inside foreach works only because break leaves the loop right after the
		// removal. Only the first match in each list is stopped.
		foreach (var info in _playEffectInfos)
		{
			if (info.EffectUnit.Name == name)
			{
				info.EffectUnit.Stop ();
				_playEffectInfos.Remove (info);
				break;
			}
		}

		foreach (var info in _playingEffectInfos)
		{
			if (info.EffectUnit.Name == name)
			{
				info.EffectUnit.Stop ();
				_playingEffectInfos.Remove (info);
				break;
			}
		}
	}
}
