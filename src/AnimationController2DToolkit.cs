/*
 * Plays character clips on a tk2dAnimatedSprite. PlayAnimation maps an animation type to a clip
 * name through DataManager and the owner's character type, and PlayAnimationByName starts that
 * clip and registers OnAnimationComplete as its callback. On completion the protection flag is
 * cleared, the current character state refreshes its animation, and the one-shot delegate fires. A
 * clip started with isInterrupted set blocks later unprotected calls until it completes or is
 * stopped.
 */
using UnityEngine;

public class AnimationController2DToolkit : AnimationController
{
    tk2dAnimatedSprite _TkAnimationSprite;

	//--------------------------------------------------------//

	public AnimationController2DToolkit()
    {
    }

	//--------------------------------------------------------//

	protected override void OnEnable()
    {
        // The sprite is fetched on enable, so IsPlaying and the play methods need Enable to have
        // run first.
        _TkAnimationSprite = AnimationObject.GetComponent<tk2dAnimatedSprite>();

        if (null == _TkAnimationSprite) throw new System.NullReferenceException();

        _TkAnimationSprite.Stop();
        _AnimationCompleteDelegate = null;
    }

    protected override void OnDisable()
    {
        _AnimationCompleteDelegate = null;
    }

    public override bool IsPlayingName(string aniamationName)
    {
        return _TkAnimationSprite.IsPlaying(aniamationName);
    }

    public override bool IsPlaying()
    {
        return _TkAnimationSprite.Playing;
    }

    public override void PlayAnimationByName(string animationName, bool isStopAndPlay, bool isInterrupted = false)
    {
        if (!isInterrupted && _isInterrupted) return;

        // The completion delegate belongs to a single clip, so a caller must set
        // AnimationCompleteDelegate after this call.
        _AnimationCompleteDelegate = null;

        if (isStopAndPlay)
        {
            _TkAnimationSprite.Stop();
        }

        // Replaying the clip that is already running only clears the delegate; the protection flag
        // keeps its old value.
        if (!_TkAnimationSprite.IsPlaying(animationName))
        {
            try
            {
                _TkAnimationSprite.Play(animationName);
                _TkAnimationSprite.animationCompleteDelegate = OnAnimationComplete;
                _isInterrupted = isInterrupted;
            }
            catch (System.Exception)
            {
            }


        }
    }

    public override void PlayAnimation(string animationType, bool isStopAndPlay, bool isInterrupted = false)
    {
        _LastAnimationType = animationType;

        string animationName = GetAnimationName(animationType);
        PlayAnimationByName(animationName, isStopAndPlay, isInterrupted);
        _CurrAnimationType = animationType;
    }

    protected override string GetAnimationName(string animationType)
    {
        CharacterAnimationMapData characterAnimationMapData = DataManager.GetCharacterAnimationMapData(animationType);

        string animationName = characterAnimationMapData.GetAnimationName(Owner.InfoController.CharacterType);

        return animationName;
    }

    public override void StopAnimation()
    {
        if (_TkAnimationSprite.Playing)
        {
            _TkAnimationSprite.Stop();
        }

        // Runs the completion path even when nothing was playing.
        OnAnimationComplete(null, 0);
    }

    void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        bool isInterrupted = _isInterrupted;
        _isInterrupted = false;

        // If this starts a clip through PlayAnimationByName, that call clears the delegate, so the
        // check below then finds null.
        Owner.StateController.GetCurrCharacterState().UpdateAnimation();

        if (null != _AnimationCompleteDelegate)
        {
            _AnimationCompleteDelegate();
        }
    }
}
