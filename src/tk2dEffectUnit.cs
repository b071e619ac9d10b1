/*
 * Effect unit that drives one animated sprite assigned in the inspector. Init disables it; play
 * enables, places and starts it; and the completion callback disables it again and reports the
 * end. Stop does nothing, leaving a running animation untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class tk2dEffectUnit : ATransformEffectUnit
{
	public tk2dAnimatedSprite AnimatedSprite
    {
        get
        {
            return _animatedSprite;
        }
    }

	protected override void OnInit()
	{
		_animatedSprite.enabled = false;
	}
	
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
		_animatedSprite.enabled = true;
		
		SetTransform(owner, cameraContainer, _animatedSprite.transform);

        _animatedSprite.Play();
        _animatedSprite.animationCompleteDelegate = OnEndAnimation;
	}

    private void OnEndAnimation(tk2dAnimatedSprite sprite, int clipId)
    {
		_animatedSprite.enabled = false;
        
        EndPlay();
    }

	protected override void OnStop()
    {
        
    }

	[SerializeField]
	private tk2dAnimatedSprite _animatedSprite;
}
