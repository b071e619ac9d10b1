/*
 * Barricade obstacle whose animated segments start in an off pose and switch on one after another
 * once the current character comes within range. Enabling shows the renderers, plays the off clip
 * and starts a polling coroutine. When the range test passes, or Play.Instance is missing, the
 * coroutine starts a staggered sequence that plays the on clip on each sprite. Each on clip is
 * followed by the normal clip. Exploding plays the explosion clip on every sprite and does not
 * disable the object.
 */
using System.Collections;
using UnityEngine;

public class ObstacleBarricadeField : Obstacle
{
    [SerializeField] bool _testEnable = false;

    [SerializeField] float _updateShowTerm = 0.1f;
    [SerializeField] tk2dAnimatedSprite[] _animatedSprites = null;
    [SerializeField] Renderer[] _renderers = null;
    [SerializeField] float _showTerm = 0f;
    [SerializeField] float _showRange = 0f;

    [SerializeField] string _offAnimName = null;
    [SerializeField] string _onAnimName = null;
    [SerializeField] string _normalAnimName = null;
    [SerializeField] string _explosionAnimName = null;

    #region UnityFunction
    /// <summary>
    /// With _testEnable set, Start runs Init and Enable itself, so the barricade works when placed
    /// directly in a scene.
    /// </summary>
    void Start()
    {
        if (_testEnable)
        {
            Init();
            Enable();
        }
    }
    #endregion UnityFunction

    #region Initialize
    protected override void OnInit()
    {
        base.OnInit();
        foreach(tk2dAnimatedSprite sprite in _animatedSprites)
        {
            // The completion delegate is set at init so that the on-to-normal switch in
            // OnAnimationComplete fires for every sprite.
            sprite.animationCompleteDelegate = OnAnimationComplete;
        }
    }
    #endregion Initialize

    #region Optimize
    protected override void OnMyEnable()
    {
        base.OnMyEnable();
        foreach(Renderer renderer in _renderers)
        {
            renderer.enabled = true;
        }
        foreach(tk2dAnimatedSprite sprite in _animatedSprites)
        {
            sprite.Play(_offAnimName);
        }

        StartCoroutine("UpdateShow");
    }

    protected override void OnMyDisable()
    {
        base.OnMyDisable();
        foreach (Renderer renderer in _renderers)
        {
            renderer.enabled = false;
        }
    }
    #endregion Optimize        

    #region ItemMove
    IEnumerator StartSequence()
    {        
        foreach (tk2dAnimatedSprite animatedSprite in _animatedSprites)
        {
            animatedSprite.Play (_onAnimName);
            // Example: with three sprites and _showTerm 0.2, the on clips start 0, 0.2 and 0.4
            // seconds after the sequence begins.
            yield return new WaitForSeconds( _showTerm);
        }
    }
    #endregion ItemMove

    void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        // Only the end of the on clip leads on to the normal clip; when any other clip ends, such
        // as the explosion, the sprite is left as it is.
        if (sprite.GetClipIdByName (_onAnimName) == clipId)
        {
            sprite.Play(_normalAnimName);
        }
    }

    /// <summary>
    /// Does not call base.OnExplode, so the obstacle is not disabled here; Obstacle.Explode has
    /// already switched off the collider.
    /// </summary>
    protected override void OnExplode()
    {
        foreach(tk2dAnimatedSprite sprite in _animatedSprites)
        {
            sprite.Play(_explosionAnimName);
        }
    }

    IEnumerator UpdateShow()
    {
        while (true)
        {
            yield return new WaitForSeconds(_updateShowTerm);
            if (null == Play.Instance)
            {
                StartCoroutine("StartSequence");
                break;
            }
            Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            float diffX = transform.position.x - character.transform.position.x;
            // diffX is how far the barricade lies ahead of the character; the test also passes
            // once the character has moved past it, because diffX is then negative.
            if (diffX <= _showRange)
            {
                StartCoroutine("StartSequence");
                break;
            }
        }
    }
}
