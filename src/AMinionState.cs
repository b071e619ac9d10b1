/// <summary>
/// Base class for one minion state. Each public entry point (Update, Run, End, Cancel and the six
/// Input calls) forwards to a protected virtual hook whose default body is empty, so a subclass
/// overrides only the events it reacts to and the rest do nothing. The state type is fixed by the
/// constructor. Owner must be set before any hook runs, because ReplaceState reaches the swap
/// through Owner.StateController.
/// </summary>
public class AMinionState
{
    private MinionStateType _minionStateType;
    private Minion _owner;

    protected AMinionState(MinionStateType minionStateType)
    {
        _minionStateType = minionStateType;
    }

    public MinionStateType MinionStateType
    {
        get { return _minionStateType; }
    }

    public Minion Owner
    {
        get { return _owner; }
        set { _owner = value; }
    }

    protected void ReplaceState(AMinionState state)
    {
        Owner.StateController.ReplaceState(state);
    }

    /// <summary>
    /// The public wrappers are not virtual, so a subclass changes behaviour only through the On*
    /// hooks.
    /// </summary>
    public void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }

    public void Run()
    {
        OnRun();
    }

    public void End()
    {
        OnEnd();
    }

    public void Cancel()
    {
        OnCancel();
    }

    protected virtual void OnRun()
    {
    }

    protected virtual void OnEnd()
    {
    }

    protected virtual void OnCancel()
    {
    }

    public void InputBeAttacked()
    {
        OnInputBeAttacked();
    }

    public void InputOneShotDeath()
    {
        OnInputOneShotDeath();
    }

    public void InputFallDeath()
    {
        OnInputFallDeath();
    }

    public void InputBlock()
    {
        OnInputBlock();
    }

    public void InputFall()
    {
        OnInputFall();
    }

    public void InputDefense()
    {
        OnInputDefense();
    }

    protected virtual void OnInputBeAttacked()
    {
    }

    protected virtual void OnInputOneShotDeath()
    {
    }

    protected virtual void OnInputFallDeath()
    {
    }

    protected virtual void OnInputBlock()
    {
    }

    protected virtual void OnInputFall()
    {
    }

    protected virtual void OnInputDefense()
    {
    }
}
