/*
 * Treats several backgrounds as one by passing enable, disable, fades and speed changes on to each
 * child in _backgrounds, and uses the first child's fade-out color as its own.
 */
using UnityEngine;

public class MapBackgroundMulti : MapBackground
{
    ////////////////////////////////////////////////////////////////////////////////////////////		
    // serializeable var
    //

    [SerializeField]
    private MapBackground[] _backgrounds;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // method
    //

    #region MapBackground Function

    protected override void OnSetSpeedRate()
    {
        foreach (MapBackground background in _backgrounds)
        {
            // Children get the rate through SetSpeedRate, so their own OnSetSpeedRate hooks run
            // too.
            background.SetSpeedRate(this.SpeedRate);
        }
    }

    protected override void OnMyEnable()
    {
        foreach (MapBackground background in _backgrounds)
        {
            background.Enable();
        }
    }

    protected override void OnMyDisable()
    {
        foreach (MapBackground background in _backgrounds)
        {
            background.Disable();
        }
    }

    protected override void OnFadeIn()
    {
        foreach (MapBackground background in _backgrounds)
        {
            background.FadeIn();
        }
    }

    protected override void OnFadeOut(Color color)
    {
        foreach (MapBackground background in _backgrounds)
        {
            background.FadeOut(color);
        }
    }

    public override Color GetFadeOutColor()
    {
        // Needs at least one child, because only element 0 supplies the color.
        return _backgrounds[0].GetFadeOutColor();
    }
    #endregion MapBackground Function
}
