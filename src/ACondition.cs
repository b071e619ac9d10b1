/*
 * Base for effects attached to a character. Run binds the owner, clears the ended flag and calls
 * OnRun; End sets the flag and calls OnEnd. MyUpdate forwards to OnMyUpdate without checking the
 * flag.
 */
using UnityEngine;

public abstract class ACondition
{
    ConditionType _conditionType;
    Character _owner;

    /// <summary>
    /// Subclasses may set this directly, which marks the condition ended without running OnEnd;
    /// OnEnd runs only when End() is called.
    /// </summary>
    protected bool _isEnded = false;

	//--------------------------------------------------------//
	protected ACondition(ConditionType conditionType)
    {
        _conditionType = conditionType;
    }
	//--------------------------------------------------------//

	public ConditionType ConditionType { get { return _conditionType; } }
    public Character Owner { get { return _owner; } }
    public bool IsEnded { get { return _isEnded; } }

    public void Run(Character owner)
    {
        _isEnded = false;
        _owner = owner;

        OnRun();
    }

    public void End()
    {
        _isEnded = true;

        OnEnd();
    }
    public void MyUpdate()
    {
        OnMyUpdate();
    }


    protected virtual void OnRun()
    {
    }

    protected virtual void OnEnd()
    {
    }

    protected virtual void OnMyUpdate()
    {
    }

}
