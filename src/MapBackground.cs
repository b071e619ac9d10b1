/*
 * Base for a scrolling map background that subclasses shape through protected hooks. Each public
 * call sets its state first and then calls the matching hook. Every instance starts disabled in
 * Awake. While enabled, its Update copies the current character's horizontal speed rate and then
 * calls OnUpdate.
 */
using UnityEngine;

public abstract class MapBackground : MonoBehaviour
{
    ////////////////////////////////////////////////////////////////////////////////////////////		
    // var, property
    //

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // serializeable var
    //

    [SerializeField]
    private HeroType _heroType;

    [SerializeField]
    private CharacterType _characterType;

    public abstract Color GetFadeOutColor();

    [SerializeField]
    private float _speedRate = 1f;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // property
    //

    public HeroType HeroType
    {
        get
        {
            return _heroType;
        }
    }

    public CharacterType CharacterType
    {
        get
        {
            return _characterType;
        }
    }

    public float SpeedRate
    {
        get
        {
            return _speedRate;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // method
    //

    public void Enable()
    {
        // Unity runs Update only while enabled is true, so a disabled background stops reading the
        // speed rate and stops calling OnUpdate.
        this.enabled = true;
        OnMyEnable();
    }

    public void Disable()
    {
        this.enabled = false;
        OnMyDisable();
    }

    public void FadeIn()
    {
        OnFadeIn();
    }

    public void FadeOut(Color color)
    {
        OnFadeOut(color);
    }

    public void SetSpeedRate(float speedRate)
    {
        // Whenever a character exists, Update overwrites this value with the character's rate on
        // the next frame, and that path does not call OnSetSpeedRate.
        _speedRate = speedRate;
        OnSetSpeedRate();
    }

    public void ResetSpeedRate()
    {
        _speedRate = 1f;
        OnResetSpeedRate();
    }

    #region MonoBehaviour

    private void Awake()
    {
        // A background only becomes visible when Enable is called, as MapBackgroundManager does.
        Disable();
    }

    private void Update()
    {
        Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
        if (null != character)
        {
            _speedRate = character.MoveController.SpeedXRate;
        }
        OnUpdate();
    }
    #endregion MonoBehaviour

    #region virtual function

    protected virtual void OnMyEnable()
    {
    }

    protected virtual void OnMyDisable()
    {
    }

    protected virtual void OnFadeIn()
    {

    }

    protected virtual void OnFadeOut(Color color)
    {
    }

    protected virtual void OnSetSpeedRate()
    {
    }

    protected virtual void OnResetSpeedRate()
    {

    }

    protected virtual void OnUpdate()
    {
    }
    #endregion virtual function
}
