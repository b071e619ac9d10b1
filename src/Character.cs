/*
 * Owns and drives one character's controllers. Awake initializes each controller with this
 * character and then disables them all, so nothing runs until Enable is called. Update then steps
 * each controller in a fixed order through MyUpdate. Running distance is measured in meters from
 * the x position that TagIn stores as CurrStartPos.
 */
using System;
using UnityEngine;

public class Character : MonoBehaviour
{
    //-------------------------------------------------------//
    [SerializeField]
    AnimationController _animationController;                   // Animation
    [SerializeField]
    AAttackController _attackController;                        // Attack
    [SerializeField]
    ASpecialAttackController _specialAttackController;          // SpecialAttack
    [SerializeField]
    DataController _dataController;                             // Data
    [SerializeField]
    EffectController _effectController;                         // Effect
    [SerializeField]
    InfoController _infoController;                             // Info
    [SerializeField]
    InputController _inputController;                           // Input
    [SerializeField]
    TouchController _touchController;                           // Touch
    //-------------------------------------------------------//
    [SerializeField]
    MoveController _moveController;                             // Move
    [SerializeField]
    StateController _stateController;                           // State
    [SerializeField]
    CharacterActionController _characterActionController;       // CharacterAction
    [SerializeField]
    TimeLimitController _timeLimitController;                   // TimeLimit
    [SerializeField]
    CollisionController _collisionController;                   // Collision
    [SerializeField]
    ConditionController _conditionController;                   // Condition (Gatcha)
    [SerializeField]
    ColorController _colorController;                           // Color
    [SerializeField]
    TransformPositionDataController _transformPositionDataController;   // TransformPosition

    //-----------------------------------------//
    [SerializeField]
    CharacterShadowController _characterShadowController;       // Shadow

    //-----------------------------------------------------------//
    bool _isEnabled = false;

    //-----------------------------------------------------------//
    public AnimationController AnimationController { get { return _animationController; } }
    public AAttackController AttackController { get { return _attackController; } }
    public ASpecialAttackController SpecialAttackController { get { return _specialAttackController; } }
    public DataController DataController { get { return _dataController; } }
    public EffectController EffectController { get { return _effectController; } }
    public InfoController InfoController { get { return _infoController; } }
    public InputController InputController { get { return _inputController; } }
    public TouchController TouchController { get { return _touchController; } }
    public MoveController MoveController { get { return _moveController; } }
    public StateController StateController { get { return _stateController; } }
    public CharacterActionController CharacterActionController { get { return _characterActionController; } }
    public TimeLimitController TimeLimitController { get { return _timeLimitController; } }
    public CollisionController CollisionController { get { return _collisionController; } }
    public ConditionController ConditionController { get { return _conditionController; } }
    public ColorController ColorController { get { return _colorController; } }
    public TransformPositionDataController TransformPositionDataController { get { return _transformPositionDataController; } }
    public CharacterShadowController CharacterShadowController { get { return _characterShadowController; } }

    /// <summary>
    /// Leaves the character initialized but inactive until Enable is called.
    /// </summary>
    void Awake()
    {
        Init();
        Disable();
    }

    /// <summary>
    /// Only the shadow, input, touch and time-limit controllers are null-checked; any other
    /// controller left unassigned in the inspector throws a NullReferenceException at its Init
    /// call.
    /// </summary>
    public void Init()
    {
        if (null != _characterShadowController) _characterShadowController.Init(this);

        _transformPositionDataController.Init(this);

        // AnimationControllerSmoothMove looks up its BoneAnimation in OnInit and throws if it is
        // missing, so a wrong animation object fails here.
        _animationController.Init(this);
        _attackController.Init(this);
        _specialAttackController.Init(this);
        _dataController.Init(this);
        _effectController.Init(this);
        _infoController.Init(this);
        if( null != _inputController )  _inputController.Init(this);    // temp
        if( null != _touchController )  _touchController.Init(this);    // temp

        _moveController.Init(this);
        _stateController.Init(this);
        _characterActionController.Init(this);
        if (null != _timeLimitController) _timeLimitController.Init(this);
        _collisionController.Init(this);
        _conditionController.Init(this);
        _colorController.Init(this);
    }


    void Update()
    {
        if ( !_isEnabled ) return;

        // A zero frame time, as when Time.timeScale is 0, skips the whole step, so no controller
        // advances.
        if (Time.deltaTime == 0f) return;

        // Conditions and collisions are stepped before input and movement, and the state, attack
        // and animation controllers after them, so later steps see this frame's earlier changes.
        _conditionController.MyUpdate();
        _collisionController.MyUpdate();
        _characterActionController.MyUpdate();

        if( null != _inputController ) _inputController.MyUpdate();     // temp
        if( null != _touchController ) _touchController.MyUpdate();     // temp

        _moveController.MyUpdate();
        _stateController.MyUpdate();
        _specialAttackController.MyUpdate();
        _attackController.MyUpdate();
        _animationController.MyUpdate();
        _effectController.MyUpdate();
        _colorController.MyUpdate();

        if (null != _timeLimitController) _timeLimitController.MyUpdate();

        if (null != _characterShadowController) _characterShadowController.MyUpdate();
    }

    public void TagIn()
    {
        // The start position comes from the current transform after the state change, and it is
        // the origin for AddRunningDistance and GetRunningDistance.
        _stateController.ReplaceState(CharacterStateType.TagIn);
        _infoController.CurrStartPos = this.transform.position;
    }

    public void Enable()
    {
        _isEnabled = true;

        _animationController.Enable();
        _attackController.Enable();
        _specialAttackController.Enable();
        _dataController.Enable();
        _effectController.Enable();
        _infoController.Enable();
        if( null != _inputController ) _inputController.Enable();     // temp
        if( null != _touchController ) _touchController.Enable();     // temp

        _moveController.Enable();
        _stateController.Enable();
        _characterActionController.Enable();
        if (null != _timeLimitController) _timeLimitController.Enable();
        _collisionController.Enable();
        _conditionController.Enable();
        _colorController.Enable();

        if (null != _characterShadowController) _characterShadowController.Enable();

        // After enabling, a hero whose play data has the gatcha SA-gauge option recharges the
        // special-attack gauge by SAGaugeHero each time Enable runs; a missing play-hero entry
        // skips this.
        PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(_infoController.CharacterType);
        if(null != playHeroData && playHeroData.GetGatchaSAGaugeHero()) Play.Instance.RechargeSpecialAttackGauge(Play.Instance.PlayDataController.SAGaugeHero);
    }

    /// <summary>
    /// Mirrors Enable without the gauge recharge; Update stops stepping controllers because it
    /// checks _isEnabled first.
    /// </summary>
    public void Disable()
    {
        _isEnabled = false;

        _animationController.Disable();
        _attackController.Disable();
        _specialAttackController.Disable();
        _dataController.Disable();
        _effectController.Disable();
        _infoController.Disable();
        if( null != _inputController ) _inputController.Disable();     // temp
        if( null != _touchController ) _touchController.Disable();     // temp

        _moveController.Disable();
        _stateController.Disable();
        _characterActionController.Disable();
        if (null != _timeLimitController) _timeLimitController.Disable();
        _collisionController.Disable();
        _conditionController.Disable();
        _colorController.Disable();

        if (null != _characterShadowController) _characterShadowController.Disable();
    }

    //-----------------------------------------------------------//
    public void AddRunningDistance()
    {
        // 정령 질주는 거리 제외
        if (Play.Instance.ConditionController.IsHeroSpiritRun()) return;

        // Example: x at 1500 with CurrStartPos.x at 500 and PixelPerMeter at 100 adds 10 meters.
        // Calling it twice without a new start position adds the distance twice.
        float moveXPos = this.transform.position.x - _infoController.CurrStartPos.x;
        moveXPos /= Play.Instance.PlayDataController.PixelPerMeter;
        _infoController.RunningDistance += moveXPos;
    }

    public float GetRunningDistance()
    {
        // Uses the same measurement as AddRunningDistance but returns it without accumulating and
        // without the spirit-run exception.
        float moveXPos = this.transform.position.x - _infoController.CurrStartPos.x;
        moveXPos /= Play.Instance.PlayDataController.PixelPerMeter;
        return moveXPos;
    }

    public string GetHeroName()
    {
        // Expects a name containing '(', such as Hero(Clone), which gives Hero; without one,
        // IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
        int nIndex = name.IndexOf( "(" );
        string returnName = name.Substring( 0, nIndex );

        return returnName;
    }

    //-----------------------------------------------------------//
}
