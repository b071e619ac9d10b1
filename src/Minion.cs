/*
 * In-game enemy component that owns eight controllers assigned in the Inspector and drives them in
 * a fixed order. OnInit hands each controller this minion. Enabling resets HP from the data
 * controller, enables each controller and starts in MinionReadyState. Disabling turns each
 * controller off. Each frame, unless no time passed, patrol, collision, state, move, animation and
 * effect update in that order, so a state change reaches movement and animation in the same frame.
 * IsDead reads the current state type, and ChangeToCoin spawns coins where the minion stands.
 */
using UnityEngine;

/// <summary>
/// 인게임 미니언 클래스
/// </summary>
public class Minion : MyInGameObject
{
    [SerializeField] private MinionAnimationController _animationController;
    [SerializeField] private AMinionCollisionController _collisionController;
    [SerializeField] private MinionDataController _dataController;
    [SerializeField] private MinionEffectController _effectController;
    [SerializeField] private MinionInfoController _infoController;
    [SerializeField] private MinionMoveController _moveController;
    [SerializeField] private MinionStateController _stateController;
    [SerializeField] private AMinionPatrolController _patrolController;

    /// <summary>
    /// One type from _coinTypes is chosen per ChangeToCoin call. _coinOffsets sets how many coins
    /// spawn and where, relative to the minion.
    /// </summary>
    [SerializeField] private CoinType[] _coinTypes;
    [SerializeField] private Vector3[] _coinOffsets;

    public MinionAnimationController AnimationController
    {
        get { return _animationController; }
    }

    public AMinionCollisionController CollisionController
    {
        get { return _collisionController; }
    }

    public MinionDataController DataController
    {
        get { return _dataController; }
    }

    public MinionEffectController EffectController
    {
        get { return _effectController; }
    }

    public MinionInfoController InfoController
    {
        get { return _infoController; }
    }

    public MinionMoveController MoveController
    {
        get { return _moveController; }
    }

    public MinionStateController StateController
    {
        get { return _stateController; }
    }

    public AMinionPatrolController PatrolController
    {
        get { return _patrolController; }
    }

    protected override void OnInit()
    {
        base.OnInit();
        _animationController.Init(this);
        _collisionController.Init(this);
        _dataController.Init(this);
        _effectController.Init(this);
        _infoController.Init(this);
        _moveController.Init(this);
        _stateController.Init(this);
        _patrolController.Init(this);
    }

    private void Update()
    {
        // A zero deltaTime, as when the time scale is 0, skips every controller update, so the
        // minion freezes while time is stopped.
        if (Time.deltaTime == 0)
        {
            return;
        }

        _patrolController.MyUpdate();
        _collisionController.MyUpdate();
        _stateController.MyUpdate();
        _moveController.MyUpdate();
        _animationController.MyUpdate();
        _effectController.MyUpdate();
    }

    protected override void OnMyEnable()
    {
        base.OnMyEnable();

        // Turns Unity's Update back on; OnMyDisable turns it off, so a disabled minion stops
        // ticking its controllers.
        enabled = true;

        // HP is reset before the controllers are enabled, so a re-enabled minion starts from the
        // data controller's HP rather than what it had left.
        _infoController.InitHp(_dataController.Hp);
        _animationController.Enable();
        _collisionController.Enable();
        _dataController.Enable();
        _effectController.Enable();
        _infoController.Enable();
        _moveController.Enable();
        _stateController.Enable();
        _patrolController.Enable();

        // Ready is entered last, after every controller is enabled, so each enable restarts the
        // minion's behaviour from Ready.
        _stateController.ReplaceState(new MinionReadyState());
    }

    protected override void OnMyDisable()
    {
        base.OnMyDisable();

        enabled = false;

        _animationController.Disable();
        _collisionController.Disable();
        _dataController.Disable();
        _effectController.Disable();
        _infoController.Disable();
        _moveController.Disable();
        _stateController.Disable();
        _patrolController.Disable();
    }

    public bool IsDead()
    {
        MinionStateType minionStateType = _stateController.GetCurrMinionStateType();
        switch (minionStateType)
        {
            // Only these three state types count as dead; every other state type returns false.
            case MinionStateType.beAttackedDeath:
            case MinionStateType.fallDeath:
            case MinionStateType.blockDeath:
                return true;
        }

        return false;
    }

    public void ChangeToCoin()
    {
        // One coin type is used for the whole burst; e.g. with three types, RandomInt returns 0, 1
        // or 2.
        int index = Common.RandomInt(_coinTypes.Length);
        CoinType coinType = _coinTypes[index];
        foreach (Vector3 offset in _coinOffsets)
        {
            // The pool is keyed by the enum's name. Each coin is parented beside the minion and
            // placed at the minion's world position plus its offset.
            MyPoolObject coinInst = Play.Instance.PoolManager.GetObject(coinType.ToString());
            Play.Instance.TileRoot.AddChild(coinInst);
            GameObject coin = coinInst.gameObject;
            coin.transform.parent = transform.parent;
            coin.transform.position = transform.position + offset;
            CoinItem coinItem = coin.GetComponent<CoinItem>();
            // The group id is reset and magnetism forced before Enable, so each coin is switched
            // on only after it is placed and flagged.
            coinItem.ResetGroupId();
            coinItem.IsForceMagnetic = true;
            coinItem.Enable();
        }
    }
}
