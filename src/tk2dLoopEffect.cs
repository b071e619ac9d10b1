/*
 * Plays a tk2d sprite through optional start, loop and end clips. Run plays the start clip and
 * moves to the loop clip when it completes, or plays the loop clip directly. Stop plays the end
 * clip and disables when it completes, or disables at once when no end clip is named.
 */
using UnityEngine;

public class tk2dLoopEffect : AEffect
{
    [SerializeField]
    private tk2dAnimatedSprite _animatedSprite;

    [SerializeField]
    private string _startAnimName;
    [SerializeField]
    private string _loopAnimName;
    [SerializeField]
    private string _endAnimName;

    override protected void OnMyEnable()
    {
        _animatedSprite.renderer.enabled = true;
    }

    override protected void OnMyRun()
    {
        // Only an empty name skips a stage, because the check compares with string.Empty; a null
        // name still takes the branch.
        if (string.Empty != _startAnimName)
        {
            _animatedSprite.Play(_startAnimName);
            _animatedSprite.animationCompleteDelegate = OnStartAnimationComplete;
        }
        else if (string.Empty != _loopAnimName)
        {
            _animatedSprite.Play(_loopAnimName);
        }
    }

    override protected void OnMyStop()
    {
        if (string.Empty != _endAnimName)
        {
            _animatedSprite.Play(_endAnimName);
            _animatedSprite.animationCompleteDelegate = OnEndAnimationComplete;
        }
        else
        {
            Disable();
        }
    }

    override protected void OnMyDisable()
    {
        _animatedSprite.Stop();
        _animatedSprite.renderer.enabled = false;
    }

    void OnStartAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        if (string.Empty != _loopAnimName)
        {
            _animatedSprite.Play(_loopAnimName);
        }
    }

    void OnEndAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        Disable();
    }
}
