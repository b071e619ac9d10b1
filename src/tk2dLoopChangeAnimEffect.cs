/*
 * Plays a tk2d sprite through optional start, loop and end clips, and can switch to a change clip
 * after a delay. Run starts the sequence and schedules ChangeAnimDel after _changeTime seconds.
 * Stop plays the end clip and disables when it completes, or disables at once.
 */
using UnityEngine;

public class tk2dLoopChangeAnimEffect : AEffect
{
    [SerializeField]
    private tk2dAnimatedSprite _animatedSprite;

    [SerializeField]
    private string _startAnimName;
    [SerializeField]
    private string _loopAnimName;
    [SerializeField]
    private string _endAnimName;

    [SerializeField]
    private string _changeAnimName;
    [SerializeField]
    private float _changeTime;

    override protected void OnMyEnable()
    {
        _animatedSprite.renderer.enabled = true;
    }

    override protected void OnMyRun()
    {
        if (string.Empty != _startAnimName)
        {
            _animatedSprite.Play(_startAnimName);
            // This handler stays set while the loop clip plays, so if the loop clip completes, it
            // is started again.
            _animatedSprite.animationCompleteDelegate = OnStartAnimationComplete;
        }
        else if (string.Empty != _loopAnimName)
        {
            _animatedSprite.Play(_loopAnimName);
        }

        if (string.IsNullOrEmpty(_changeAnimName) == false)
        {
            // For example, with _changeTime set to 2, the change clip replaces whatever is playing
            // 2 seconds after Run, unless Stop or Disable cancels it first.
            Invoke("ChangeAnimDel", _changeTime);
        }
    }

    void ChangeAnimDel()
    {
        _animatedSprite.Play(_changeAnimName);
    }

    override protected void OnMyStop()
    {
        CancelInvoke("ChangeAnimDel");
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
        CancelInvoke("ChangeAnimDel");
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
