/*
 * Obstacle that drops a fire object from a raised height to its resting point, then plays landing
 * and idle clips. A State field records the phase. The enable coroutine checks it after each wait
 * and stops if an explosion or a disable has changed it. The animation-complete delegate is
 * swapped to go from land to normal, or from explosion to hidden.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class ObstacleFallingFire : Obstacle
{
    [SerializeField] bool _testEnable = false;
    [SerializeField] Renderer _renderer = null;
    [SerializeField] tk2dAnimatedSprite _animatedSprite = null;
    [SerializeField] Transform _fireTransform = null;
    [SerializeField] float _startY = 0f;
    [SerializeField] float _waitDuration = 0f;
    [SerializeField] float _fallingSpeed = 0f;
    [SerializeField] EaseType _fallingEaseType = EaseType.Linear;

    [SerializeField] string _fallingAnimName = null;
    [SerializeField] string _landAnimName = null;
    [SerializeField] string _normalAnimName = null;
    [SerializeField] string _explosionAnimName = null;

    enum State
    {
        none,
        wait,
        falling,
        land,
        normal,
        explosion,
    }

    State _state = State.none;

    #region UnityFunction
    void Start()
    {
        if (_testEnable)
        {
            Enable();
        }
    }
    #endregion UnityFunction

    #region Optimize
    protected override void OnMyEnable()
    {
        base.OnMyEnable();
        _renderer.enabled = true;

        Vector3 position = _fireTransform.localPosition;
        position.y = _startY;
        // Keeps the local x and z and only raises the local y to the start height.
        _fireTransform.localPosition = position;

        StartCoroutine("StartSequence");
    }

    IEnumerator StartSequence()
    {
        _state = State.wait;
        yield return new WaitForSeconds(_waitDuration);
        // An explosion or disable during the wait changes _state, so the drop never starts.
        if (_state != State.wait)
        {
            yield break;
        }

        _state = State.falling;
        _animatedSprite.Play(_fallingAnimName);
        Play.Instance.EffectController.PlayEffect("Obstacle_Bomb_Drop");

        // The duration comes from the current height and the speed; for example, a start y of 300
        // and a speed of 600 give a 0.5 s fall. The tween moves localPosition to zero, so x and z
        // also end at zero.
        float fallingDuration = _fireTransform.localPosition.y / _fallingSpeed;
        Tweener tweener = HOTween.To(_fireTransform, fallingDuration, new TweenParms().Prop("localPosition", Vector3.zero).Ease(_fallingEaseType));
        // Waits the same duration as the tween rather than for its completion, then checks the
        // state again.
        yield return new WaitForSeconds(fallingDuration);
        if (_state != State.falling)
        {
            yield break;
        }

        _state = State.land;
        Play.Instance.EffectController.PlayEffect("Obstacle_Bomb_Crash");
        _animatedSprite.Play(_landAnimName);
        // Once the land clip ends, OnLandAnimationComplete moves to the normal state and clip.
        _animatedSprite.animationCompleteDelegate = OnLandAnimationComplete;
    }

    void OnLandAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        _state = State.normal;
        _animatedSprite.Play(_normalAnimName);
    }

    /// <summary>
    /// Stops the sequence, kills tweens on the fire transform and clears the delegate, so a later
    /// enable starts again from _startY with no leftover tween or handler.
    /// </summary>
    protected override void OnMyDisable()
    {
        base.OnMyDisable();
        StopCoroutine("StartSequence");
        HOTween.Kill(_fireTransform);
        _renderer.enabled = false;
        _state = State.none;
        _animatedSprite.animationCompleteDelegate = null;
    }
    #endregion Optimize

    /// <summary>
    /// Does not call base, so the object stays enabled. The explosion state stops the sequence at
    /// its next state check, and the renderer is hidden when the explosion clip ends.
    /// </summary>
    protected override void OnExplode()
    {
        _state = State.explosion;
        _animatedSprite.Play(_explosionAnimName);
        _animatedSprite.animationCompleteDelegate = OnAnimationComplete;
    }

    void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        _renderer.enabled = false;
        _state = State.none;
        _animatedSprite.animationCompleteDelegate = null;
    }
}
