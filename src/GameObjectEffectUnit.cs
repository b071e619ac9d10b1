/*
 * Effect unit that instantiates a fresh copy of a prefab on each play and places it with
 * SetTransform. On stop, it either lets the copy's GameObjectEffect component stop itself or
 * destroys the copy outright.
 */
using System;
using UnityEngine;

[Serializable]
public class GameObjectEffectUnit : ATransformEffectUnit
{
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
        _effect = (GameObject)GameObject.Instantiate(_gameObjectAsset);
        
        SetTransform(owner, cameraContainer, _effect.transform);
	}

	protected override void OnStop()
	{
		GameObjectEffect gameObjectEffect = _effect.GetComponent<GameObjectEffect>();
		
		if (null == gameObjectEffect)
        {
            GameObject.Destroy(_effect);
		}
		else
		{
			gameObjectEffect.Stop();
		}
	}

	public override bool IsPlaying()
	{
		// Unity's overloaded null check makes a destroyed object compare equal to null, so this
		// turns false once Destroy takes effect.
		if (null == _effect)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	[SerializeField]
	private GameObject _gameObjectAsset;
	
	private GameObject _effect;
}
