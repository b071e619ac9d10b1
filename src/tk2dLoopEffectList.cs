/*
 * Effect that runs a start, loop and end animation sequence across several animated sprites at
 * once. Running plays the start clip and switches every sprite to the loop clip when one finishes,
 * or plays the loop clip directly when there is no start clip. Stopping plays the end clip and
 * disables on its completion, or disables at once without one. Disabling stops each sprite and
 * hides its renderer.
 */
using UnityEngine;

public class tk2dLoopEffectList : AEffect
{
    [SerializeField] private tk2dAnimatedSprite[] _animatedSprite = null;
    [SerializeField] private string _startAnimName = null;
    [SerializeField] private string _loopAnimName = null;
    [SerializeField] private string _endAnimName = null;

    protected override void OnMyEnable()
    {
        foreach (tk2dAnimatedSprite sprite in _animatedSprite)
        {
            sprite.renderer.enabled = true;
        }
    }

    protected override void OnMyRun()
    {
        // An empty start name skips straight to the loop stage.
        if (string.Empty != _startAnimName)
        {
            foreach (tk2dAnimatedSprite sprite in _animatedSprite)
            {
                sprite.Play(_startAnimName);
                // Each sprite gets the callback, so the first start clip to finish switches all
                // sprites to the loop clip.
                sprite.animationCompleteDelegate = OnStartAnimationComplete;
            }
        }
        else if (string.Empty != _loopAnimName)
        {
            foreach (tk2dAnimatedSprite sprite in _animatedSprite)
            {
                sprite.Play(_loopAnimName);
            }
        }
    }

    protected override void OnMyStop()
    {
        if (string.Empty != _endAnimName)
        {
            foreach (tk2dAnimatedSprite sprite in _animatedSprite)
            {
                sprite.Play(_endAnimName);
                // Replaces the start callback, so a start clip still ending no longer triggers the
                // loop.
                sprite.animationCompleteDelegate = OnEndAnimationComplete;
            }
        }
        else
        {
            Disable();
        }
    }

    protected override void OnMyDisable()
    {
        foreach (tk2dAnimatedSprite sprite in _animatedSprite)
        {
            sprite.Stop();
            sprite.renderer.enabled = false;
        }
    }

    private void OnStartAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        if (string.Empty != _loopAnimName)
        {
            foreach (tk2dAnimatedSprite s in _animatedSprite)
            {
                s.Play(_loopAnimName);
            }
        }
    }

    private void OnEndAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        Disable();
    }
}
