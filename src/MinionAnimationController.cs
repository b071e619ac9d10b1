/*
 * Drives a tk2d animated sprite for one minion. PlayAnimation starts a clip and hooks the sprite's
 * completion event, and OnAnimationComplete forwards that event to the single callback set through
 * AnimationCompleteDelegate. Enabling or disabling the controller shows or hides the sprite and
 * drops any callback.
 */
using UnityEngine;

public class MinionAnimationController : AMinionController {
	[SerializeField] private tk2dAnimatedSprite _animatedSprite = null;

	private DefaultDelegate _animationCompleteDelegate = null;

	public DefaultDelegate AnimationCompleteDelegate {
		set {
			_animationCompleteDelegate = value;
		}
	}

	protected override void OnMyEnable() {
		_animatedSprite.enabled = true;
		_animationCompleteDelegate = null;
	}

	protected override void OnMyDisable() {
		_animatedSprite.enabled = false;
		_animationCompleteDelegate = null;
	}

	public void PlayAnimation(string animationName, bool isStopAndPlay) {
		// Any earlier callback is dropped here, so callers set AnimationCompleteDelegate after
		// calling PlayAnimation, not before.
		_animationCompleteDelegate = null;

		if(isStopAndPlay) {
			_animatedSprite.Stop();
		}

		if(false == _animatedSprite.IsPlaying(animationName)) {
			try {
				_animatedSprite.Play(animationName);
				_animatedSprite.animationCompleteDelegate = OnAnimationComplete;
			}
			catch(System.Exception) {
			}
		}
	}

	private void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId) {
		if(null != _animationCompleteDelegate) {
			_animationCompleteDelegate();
		}
	}
}
