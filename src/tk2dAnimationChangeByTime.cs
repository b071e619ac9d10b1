/*
 * Plays animationClip from its start on the attached tk2dAnimatedSprite changeTime seconds after
 * Start, and does nothing if no sprite is attached.
 */
using UnityEngine;

public class tk2dAnimationChangeByTime : MonoBehaviour {
	[SerializeField] float changeTime;
	[SerializeField] string animationClip;

	// Use this for initialization
	void Start () {
		Invoke ("OnChange", changeTime);
	}
	
	void OnChange()
	{
		tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite>() as tk2dAnimatedSprite;
		if (null != anim) {
			anim.Play (animationClip, 0.0f);
		}
	}
	
}
