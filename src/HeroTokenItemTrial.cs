/*
 * Hero token that also shows its remaining trial count by playing an animation named from a format
 * string, for example "Count{0}" with 3 giving "Count3".
 */
using UnityEngine;

public class HeroTokenItemTrial : HeroTokenItem
{
	[SerializeField]
	private tk2dAnimatedSprite _trialCountAnimatedSprite;
	[SerializeField]
	private string _trialCountTextFormat;

    public void SetTrialCount(int trialCount)
    {
        string animName = string.Format(_trialCountTextFormat, trialCount);
        _trialCountAnimatedSprite.Play(animName);
    }
}
