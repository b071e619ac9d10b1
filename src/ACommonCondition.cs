/*
 * Base for character conditions: Run clears the ended flag and then calls OnRun, MyUpdate forwards
 * each tick to OnMyUpdate, and End sets the flag and then calls OnEnd.
 */
using UnityEngine;

public abstract class ACommonCondition
{
	protected ACommonCondition(ConditionType conditionType)
	{
		_conditionType = conditionType;
	}
	
	ConditionType _conditionType;
	public ConditionType ConditionType
	{
		get
		{
			return _conditionType;
		}
	}
	
	protected bool _isEnded = false;
	public bool IsEnded
	{
		get
		{
			return _isEnded;
		}
	}

	/// <summary>
	/// Only raises the flag; OnEnd is not called here.
	/// </summary>
	public void SetEnded()
	{
		_isEnded = true;
	}
	
	public void Run()
	{
		_isEnded = false;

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
	
	
	protected virtual void OnRun() {}
	protected virtual void OnEnd() {}
	protected virtual void OnMyUpdate() {}
}
