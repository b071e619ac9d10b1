/*
 * Shows a tk2d sprite and plays its default clip, then disables when the clip completes or when
 * Stop is called. Disable stops the sprite and hides its renderer.
 */
using UnityEngine;

public class tk2dEffect : AEffect
{
    [SerializeField]
    private tk2dAnimatedSprite _animatedSprite;

    override protected void OnMyEnable()
    {
        _animatedSprite.renderer.enabled = true;
    }

    override protected void OnMyRun()
    {
        _animatedSprite.Play();
        // The assignment replaces any completion handler already set on the sprite.
        _animatedSprite.animationCompleteDelegate = OnAnimationComplete;
    }

    override protected void OnMyStop()
    {
        Disable();
    }

    override protected void OnMyDisable()
    {
        _animatedSprite.Stop();
        _animatedSprite.renderer.enabled = false;

    }

    void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        Disable();
    }
}
