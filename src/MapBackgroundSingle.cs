/*
 * One scrolling background seen through its own camera. Enabling puts the camera container at
 * _enablePos and turns the camera on; disabling moves it to _disablePos and turns the camera off.
 * Fades tween a tk2d sprite's color with HOTween and activate the sprite's GameObject for the
 * fade. The fade-in hides the sprite again when done, and the fade-out disables the whole
 * background.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class MapBackgroundSingle : MapBackground
{
    ////////////////////////////////////////////////////////////////////////////////////////////		
    // serializeable var
    //

    [SerializeField]
    private Transform _cameraContainer;

    [SerializeField]
    private Camera _camera;

    [SerializeField]
    private Vector3 _enablePos;

    [SerializeField]
    private Vector3 _disablePos;

    [SerializeField]
    private Vector3 _speed;

    [SerializeField]
    private Renderer _fadeRenderer;

    [SerializeField]
    private tk2dSprite _fadeSprite;

    [SerializeField]
    private Color _fadeInColor = new Color(1f, 1f, 1f, 1f);

    [SerializeField]
    private Color _fadeOutColor = new Color(0f, 0f, 0f, 0f);

    [SerializeField]
    private float _fadeInDuration;

    [SerializeField]
    private float _fadeOutDuration;

    [SerializeField]
    private EaseType _fadeInEaseType;

    [SerializeField]
    private EaseType _fadeOutEaseType;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // method
    //
   
    #region MapBackground Function

    public override Color GetFadeOutColor()
    {
        return _fadeOutColor;
    }

    #endregion
   

    #region MapBackground OnFunction

    protected override void OnMyEnable()
    {
        _cameraContainer.localPosition = _enablePos;
        _camera.enabled = true;
        _fadeSprite.enabled = false;
    }

    protected override void OnMyDisable()
    {
        // The container waits at _disablePos while off, and the next enable resets it to
        // _enablePos.
        _cameraContainer.localPosition = _disablePos;
        _camera.enabled = false;
        _fadeSprite.enabled = false;
    }

    protected override void OnFadeIn()
    {
        // The GameObject is activated as well as the component because OnEndFade deactivates it;
        // without this the sprite would stay hidden.
        _fadeSprite.gameObject.SetActive(true);
        _fadeSprite.enabled = true;

        _fadeSprite.color = _fadeOutColor;
        HOTween.To(_fadeSprite, _fadeInDuration,
            new TweenParms().Prop("color", _fadeInColor)
            .Ease(_fadeInEaseType)
            .OnComplete(OnEndFade));
    }

    protected override void OnFadeOut(Color color)
    {
        _fadeSprite.gameObject.SetActive(true);
        _fadeSprite.enabled = true;

        // Starts at _fadeInColor and ends at the color passed in, which MapBackgroundManager takes
        // from the next background's GetFadeOutColor.
        _fadeSprite.color = _fadeInColor;
        HOTween.To(_fadeSprite, _fadeOutDuration,
            new TweenParms().Prop("color", color)
            .Ease(_fadeOutEaseType)
            .OnComplete(OnEndFadeOut));
    }

    private void OnEndFadeOut()
    {
        Disable();
    }

    private void OnEndFade()
    {
        _fadeSprite.enabled = false;
        _fadeSprite.gameObject.SetActive(false);
    }

    protected override void OnUpdate()
    {
        // The position grows by _speed times SpeedRate times the frame time, so a rate of 0 stops
        // the scrolling.
        _cameraContainer.localPosition += (_speed * SpeedRate * Time.deltaTime);
    }
    #endregion MapBackground OnFunction
}
