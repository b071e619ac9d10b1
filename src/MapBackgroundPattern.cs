/*
 * Scrolls a camera across a row of repeating background units and fades the view with a tk2d
 * sprite. Awake creates every unit and lays them out end to end in a randomly chosen order.
 * OnMyEnable picks a fresh order, resets the camera and starts UpdatePatternArrange, which keeps
 * moving the unit the camera has passed to the end of the row. OnUpdate moves the camera forward
 * each frame. Fades are HOTween color tweens, and the fade-out tween disables the background when
 * it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MapBackgroundPattern : MapBackground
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

    [SerializeField]
    private MapBackgroundPatternUnit[] _patternUnitAssets;

    /// <summary>
    /// Each entry is one arrangement, whose value i is the index in _patternUnits of the unit
    /// placed in slot i.
    /// </summary>
    [SerializeField]
    private MyIntArray[] _patternUnitArranges;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // var
    //

    private MyIntArray _patternUnitArrange;

    private MapBackgroundPatternUnit[] _patternUnits;
    /// <summary>
    /// Units in row order from left to right; UpdatePatternArrange rotates this list.
    /// </summary>
    private List<MapBackgroundPatternUnit> _patternUnitList = new List<MapBackgroundPatternUnit>();


    ////////////////////////////////////////////////////////////////////////////////////////////		
    // method
    //
    #region MapBackground Function

    public override Color GetFadeOutColor()
    {
        return _fadeOutColor;
    }

    #endregion
    #region MonoBehaviour
    void Awake()
    {
        _patternUnits = new MapBackgroundPatternUnit[_patternUnitAssets.Length];

        for (int i = 0; i < _patternUnitAssets.Length; i++)
        {
            // Each asset gets its own instance parented here, so unit positions are local to this
            // background.
            _patternUnits[i] = GameObject.Instantiate(_patternUnitAssets[i])
                as MapBackgroundPatternUnit;
            _patternUnits[i].gameObject.transform.parent = this.transform;
        }

        _patternUnitArrange = _patternUnitArranges[Common.RandomInt(_patternUnitArranges.Length)];

        _patternUnitList.Clear();
        for (int i = 0; i < _patternUnits.Length; i++)
        {
            // Every value in the chosen arrangement must be a valid index into _patternUnits.
            MapBackgroundPatternUnit patternUnit = _patternUnits[_patternUnitArrange.GetIntValue(i)];
            patternUnit.ArrangeIndex = i;
            _patternUnitList.Add(patternUnit);
        }
        _patternUnitList[0].transform.localPosition = Vector3.zero;

        // Each unit starts where the previous one ends: sizes 10, 20 and 15 give x positions 0, 10
        // and 30.
        for (int i = 1; i < _patternUnitList.Count; i++)
        {
            MapBackgroundPatternUnit patternUnit = _patternUnitList[i];
            MapBackgroundPatternUnit prevPatternUnit = _patternUnitList[i - 1];
            Vector3 pos = prevPatternUnit.gameObject.transform.localPosition;
            pos.x += prevPatternUnit.Size.x;
            patternUnit.gameObject.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Orders units by rising ArrangeIndex, returning 1, -1 or 0 as a comparison method expects.
    /// </summary>
    private int SortPatternUnits(MapBackgroundPatternUnit unit1, MapBackgroundPatternUnit unit2)
    {
        if (unit1.ArrangeIndex > unit2.ArrangeIndex)
            return 1;
        else if (unit1.ArrangeIndex < unit2.ArrangeIndex)
            return -1;
        else
            return 0;
    }

    IEnumerator UpdatePatternArrange()
    {
        while (true)
        {
            // The check runs once a second, so at most one unit is moved per second.
            yield return new WaitForSeconds(1f);
            MapBackgroundPatternUnit patternUnit = _patternUnitList[0];
            // The first unit is moved once the camera container's x reaches its right edge: a unit
            // at 0 with size 10 moves when the camera is at 10 or more.
            if (_cameraContainer.localPosition.x >= patternUnit.transform.localPosition.x + patternUnit.Size.x)
            {
                MapBackgroundPatternUnit lastPatternUnit = _patternUnitList[_patternUnitList.Count - 1];

                _patternUnitList.Remove(patternUnit);
                _patternUnitList.Add(patternUnit);

                // ArrangeIndex keeps rising past the unit count, so it still follows the row order
                // after units are moved.
                patternUnit.ArrangeIndex = lastPatternUnit.ArrangeIndex + 1;

                Vector3 pos = lastPatternUnit.gameObject.transform.localPosition;
                pos.x += lastPatternUnit.Size.x;
                patternUnit.gameObject.transform.localPosition = pos;
            }
        }
    }
    #endregion MonoBehaviour

    #region MapBackground OnFunction
    protected override void OnMyEnable()
    {
        // Each enable starts again from _enablePos with a new random order, so the row can differ
        // each time it is shown.
        _cameraContainer.localPosition = _enablePos;
        _camera.enabled = true;
        _patternUnitArrange = _patternUnitArranges[Common.RandomInt(_patternUnitArranges.Length)];

        _patternUnitList.Clear();
        for (int i = 0; i < _patternUnits.Length; i++)
        {
            MapBackgroundPatternUnit patternUnit = _patternUnits[_patternUnitArrange.GetIntValue(i)];
            patternUnit.ArrangeIndex = i;
            _patternUnitList.Add(patternUnit);
        }
        _patternUnitList[0].gameObject.transform.localPosition = Vector3.zero;

        for (int i = 1; i < _patternUnitList.Count; i++)
        {
            MapBackgroundPatternUnit patternUnit = _patternUnitList[i];
            MapBackgroundPatternUnit prevPatternUnit = _patternUnitList[i - 1];
            Vector3 pos = prevPatternUnit.gameObject.transform.localPosition;
            pos.x += prevPatternUnit.Size.x;
            patternUnit.gameObject.transform.localPosition = pos;
        }

        // Started by name and ended by StopAllCoroutines in OnMyDisable, so only an enabled
        // background moves units.
        StartCoroutine("UpdatePatternArrange");
        _fadeSprite.enabled = false;
    }

    protected override void OnMyDisable()
    {
        _camera.enabled = false;
        StopAllCoroutines();
        _fadeSprite.enabled = false;
    }

    protected override void OnFadeIn()
    {
        _fadeSprite.enabled = true;

        // Fade-in tweens the sprite from _fadeOutColor to _fadeInColor, and then OnEndFade hides
        // the sprite.
        _fadeSprite.color = _fadeOutColor;
        HOTween.To(_fadeSprite, _fadeInDuration,
            new TweenParms().Prop("color", _fadeInColor)
            .Ease(_fadeInEaseType)
            .OnComplete(OnEndFade));
    }

    protected override void OnFadeOut(Color color)
    {
        _fadeSprite.enabled = true;

        // Fade-out starts at _fadeInColor and tweens to the color passed in. When it ends,
        // OnEndFadeOut disables this background, which stops its camera and coroutine.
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
    }

    protected override void OnUpdate()
    {
        // With _speed (2, 0, 0), SpeedRate 0.5 and a 0.02 s frame, the camera moves 0.02 on x.
        _cameraContainer.localPosition += (_speed * SpeedRate * Time.deltaTime);
    }
    #endregion MapBackground OnFunction
}
