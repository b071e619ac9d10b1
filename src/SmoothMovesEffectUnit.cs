/*
 * Effect unit that owns one BoneAnimation instance, created in Init and reused on every play. Play
 * places, shows and starts it. A user trigger tagged End hides and unparents it and reports the
 * end, while stop only hides and unparents it. Init must run first, since play and stop both use
 * the instance it creates.
 */
using System;
using UnityEngine;
using SmoothMoves;

[Serializable]
public class SmoothMovesEffectUnit : ATransformEffectUnit
{
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
        SetTransform(owner, cameraContainer, _boneAnimation.transform);
		_boneAnimation.renderer.enabled = true;

		_boneAnimation.Play();
	}

    private void OnUserTriggerEvent(UserTriggerEvent triggerEvent)
    {
        if (triggerEvent.tag == "End")
        {
            Disable();

            EndPlay();
        }
    }

	public override bool IsPlaying()
	{
		return _boneAnimation.isPlaying;
	}

    protected override void OnStop()
    {
        Disable();
    }

    protected override void OnInit()
    {
        _boneAnimation = (BoneAnimation)GameObject.Instantiate(_boneAnimationAsset);
        _boneAnimation.RegisterUserTriggerDelegate(OnUserTriggerEvent);

        Disable();
    }

    private void Disable()
    {
		_boneAnimation.renderer.enabled = false;
        _boneAnimation.transform.parent = null;
    }

	[SerializeField]
    private BoneAnimation _boneAnimationAsset;

    private BoneAnimation _boneAnimation;
}
