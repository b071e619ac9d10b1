/*
 * Plays character clips on a SmoothMoves BoneAnimation. OnInit indexes the component's clips by
 * name. PlayAnimationByName checks that the clip exists, plays it and uses Invoke to schedule
 * OnAnimationComplete after the clip's length. OnAnimationComplete clears the protection flag,
 * asks the current character state to refresh its animation and fires the one-shot delegate. While
 * a protected clip plays, only a call with isStopAndPlay set gets past the first check.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class AnimationControllerSmoothMove : AnimationController
{
    BoneAnimation _BoneAnimation;
    /// <summary>
    /// Maps each clip name to its clip; it is filled in OnInit and used to reject unknown names
    /// before Play is called.
    /// </summary>
    Dictionary<string, AnimationClipSM_Lite>   _AnimClipList    = new Dictionary<string, AnimationClipSM_Lite>();

    //--------------------------------------------------------//
    string _aniamationName = string.Empty;

    //--------------------------------------------------------//
    public AnimationControllerSmoothMove()
    {
    }

    //--------------------------------------------------------//
    protected override void OnInit()
    {
        _BoneAnimation = AnimationObject.GetComponent<BoneAnimation>();

        if (null == _BoneAnimation) throw new System.NullReferenceException();

        // Cleared first so a repeated Init does not meet the keys from the earlier run;
        // Dictionary.Add still throws if the component lists two clips with the same name.
        _AnimClipList.Clear();

        foreach (AnimationClipSM_Lite aniClip in _BoneAnimation.mAnimationClips)
        {
            Debug.Log(aniClip.animationName);
            _AnimClipList.Add(aniClip.animationName, aniClip);
        }
    }

    //--------------------------------------------------------//
    protected override void OnEnable()
    {
        // Returns quietly when OnInit has not stored the component.
        if (null == _BoneAnimation)
        {
            return;
        }

        if (_BoneAnimation.isPlaying)
        {
            _BoneAnimation.Stop();
        }

        _AnimationCompleteDelegate = null;
    }

    //--------------------------------------------------------//
    protected override void OnDisable()
    {
        _AnimationCompleteDelegate = null;
        // Cancels every pending Invoke on this component, including a scheduled
        // OnAnimationComplete, so a disabled character gets no late completion.
        CancelInvoke();
    }

    //--------------------------------------------------------//
    public override bool IsPlayingName(string aniamationName)
    {
        return  _BoneAnimation.IsPlaying( aniamationName );
    }

    //--------------------------------------------------------//
    public override bool IsPlaying()
    {
        return _BoneAnimation.isPlaying;
    }

    //--------------------------------------------------------//
    public override void PlayAnimationByName(string animationName, bool isStopAndPlay, bool isInterrupted = false)
    {
        // 제약이 걸어져있고, 강제로 작동해야되는 Animation이 아니면 이하를 실행하지 않음
        if (!isStopAndPlay && _isInterrupted) return;

        // This is set even when the clip later turns out to be missing or fails to play.
        if (_aniamationName != animationName)
        {
            _aniamationName = animationName;
        }

        _AnimationCompleteDelegate = null;

        if (isStopAndPlay)
        {
            _BoneAnimation.Stop();
        }

        // A replay of the clip that is already running skips scheduling, so the earlier timer and
        // protection flag stay in place.
        if (!_BoneAnimation.IsPlaying(animationName))
        {
            try
            {
                if (_AnimClipList.ContainsKey(animationName) == false)
                {
                    Debug.LogWarning(string.Format("[AnimationControllerSmoothMoves] PlayAnimationByName : {0} CLIP Not Found ", animationName));
                    return;
                }

                // A false result leaves the previous timer and protection flag untouched.
                if (_BoneAnimation.Play(animationName) == false)
                    return;

                // Only one completion timer is kept, because the pending one is cancelled before
                // the new one is scheduled. The method is named by a string, so renaming
                // OnAnimationComplete breaks this. Example: a clip of 0.8 s calls back 0.8 s later
                // in scaled time.
                CancelInvoke("OnAnimationComplete");
                Invoke("OnAnimationComplete", _BoneAnimation[animationName].length);

                // 제약설정
                _isInterrupted = isInterrupted;
            }
            catch (System.Exception)
            {
            }


        }
    }

    //--------------------------------------------------------//
    public override void PlayAnimation(string animationType, bool isStopAndPlay, bool isInterrupted = false)
    {
        _LastAnimationType = animationType;

        string animationName = GetAnimationName(animationType);
        PlayAnimationByName(animationName, isStopAndPlay, isInterrupted);
        _CurrAnimationType = animationType;
    }

    //--------------------------------------------------------//
    protected override string GetAnimationName(string animationType)
    {
        CharacterAnimationMapData characterAnimationMapData = DataManager.GetCharacterAnimationMapData(animationType);

        string animationName = characterAnimationMapData.GetAnimationName(Owner.InfoController.CharacterType);

        return animationName;
    }

    //--------------------------------------------------------//
    //--------------------------------------------------------//
    public override void StopAnimation()
    {
        // Unlike the 2D Toolkit version, completion runs here only when a clip was playing.
        if (_BoneAnimation.isPlaying)
        {
            _BoneAnimation.Stop();

            OnAnimationComplete();
        }
    }

    //--------------------------------------------------------//
    //--------------------------------------------------------//
    void OnAnimationComplete()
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
