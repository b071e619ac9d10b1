/*
 * Destroys its GameObject once the attached tk2dAnimatedSprite finishes a clip, by setting the
 * completion delegate in Start.
 */
using UnityEngine;

public class tk2dAnimationAutoDestroyer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite>() as tk2dAnimatedSprite;
		anim.animationCompleteDelegate = OnEndAnimation;
	}
	
	void OnEndAnimation(tk2dAnimatedSprite sprite, int clipId)
	{
		GameObject.Destroy(gameObject);
	}
}
