/*
 * Plays the _SoundName sound each time the target tk2d sprite reports a completed animation. It
 * does so only between Enable, which hooks the sprite's completion delegate, and Disable, which
 * unhooks it. A missing sprite or an empty name keeps it silent.
 */
using UnityEngine;

public class SoundEffect_OnTK2dAnimationFinished : AEffect
{
    [SerializeField]
    private string _SoundName;

    [SerializeField]
    private tk2dAnimatedSprite _TargetSprite;

    override protected void OnMyEnable()
    {
        if (null != _TargetSprite)
        {
            // Subscribes once per Enable; disabling unsubscribes the handler again.
            _TargetSprite.animationCompleteDelegate -= OnAnimationComplete;
            // Removing the handler just before adding it keeps at most one copy attached if Enable
            // runs twice without a Disable in between.
            _TargetSprite.animationCompleteDelegate += OnAnimationComplete;
        }
    }

    override protected void OnMyRun()
    {
    }

    override protected void OnMyStop()
    {
    }

    override protected void OnMyDisable()
    {
        if (null != _TargetSprite)
        {
            _TargetSprite.animationCompleteDelegate -= OnAnimationComplete;
        }
    }

    void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        if (string.IsNullOrEmpty(_SoundName) == false)
        {
            AudioController.Play(_SoundName);
        }
    }
}
