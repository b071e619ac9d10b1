/*
 * Holds one state object for each configured CharacterStateType and runs them as a queue whose
 * head is the current state. Input looks up the per-character rule in DataManager for the current
 * state type and forwards only accepted inputs to the head. ReplaceState ends and cancels
 * everything queued and runs the new state at once. AddState only appends. OnMyUpdate updates the
 * head and removes it once it reports IsEnded.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateController : AController 
{
	[SerializeField]
	private CharacterStateType[] _stateTypes;

	private Dictionary<CharacterStateType, ANewCharacterState> _stateDic = new Dictionary<CharacterStateType, ANewCharacterState>();
	private List<ANewCharacterState> _newStateQueue = new List<ANewCharacterState>();
    private StateInputType _CurrentAttackInputType;
    public StateInputType CurrentAttackInputType { get { return _CurrentAttackInputType; } }
	protected override void OnInit()
    {
		base.OnInit();
        // A type listed twice in _stateTypes makes Dictionary.Add throw, stopping the setup
        // partway.
        foreach (var stateType in _stateTypes) {        
            var state = ANewCharacterState.GetInstance(stateType, Owner.InfoController.CharacterType);
			state.Owner = Owner;
			_stateDic.Add(stateType, state);
		}
	}

	public void Input(StateInputType inputType, object param = null)
	{
        if(Time.timeScale == 0f)
        {
            return;
        }
        // The last attack input is stored before the rule lookup, so it changes even when the
        // current state ignores the input.
        if (inputType == StateInputType.Attack || inputType == StateInputType.AttackHold || inputType == StateInputType.AttackHoldEnd )
        {
            _CurrentAttackInputType = inputType;
        }
		// With an empty queue the lookup uses CharacterStateType.none.
		var processType = DataManager.CharacterStateDataManagerManager.GetStateInputProcessType(Owner.InfoController.CharacterType, GetCurrCharacterStateType(), inputType);

		var state = GetCurrCharacterState();
        switch (processType)
        {
	        case StateInputProcessType.Accept:
		        state.Input(inputType, param);
                break;
            // Wait is handled like Ignore: the input is dropped, not held for later.
            case StateInputProcessType.Ignore:
            case StateInputProcessType.Wait:
                return;
        }
	}

	public void AddState(CharacterStateType stateType)
	{
		ANewCharacterState state = null;
		_stateDic.TryGetValue(stateType, out state);

		// A type not built in OnInit is ignored silently. An added state is only queued, not run,
		// so it can only be started from OnMyUpdate once it reaches the head.
		if (state != null)
		{
			_newStateQueue.Add(state);
		}
	}

	public void ReplaceState(CharacterStateType stateType)
	{
		ANewCharacterState state = null;
		_stateDic.TryGetValue(stateType,out state);

		if (state != null)
		{
			ReplaceState(state);
		}
		
	}

	private void ReplaceState(ANewCharacterState state)
	{
		for (int i = 0; i < _newStateQueue.Count; ++i)
		{
			// Only the head, the state that has been running, gets End before Cancel; the others
			// are only cancelled.
			if(i == 0)
				_newStateQueue[i].End();
			_newStateQueue[i].Cancel();
		}
		_newStateQueue.Clear();
		
		_newStateQueue.Add(state);

		state.Run();

	}

	public ANewCharacterState GetCurrCharacterState()
	{
		if (_newStateQueue.Count > 0)
		{
			return _newStateQueue[0];
		}
		return null;
	}

	public CharacterStateType GetCurrCharacterStateType()
	{
		var state = GetCurrCharacterState();
		return state == null ? CharacterStateType.none : state.CharacterStateType;
	}

	protected override void OnMyUpdate()
    {
		var state = GetCurrCharacterState();
		if (state != null)
		{
			state.Update();

			if (state.IsEnded)
			{
				_newStateQueue.Remove(state);

				state = GetCurrCharacterState();
				// The new head is run here only if it reports IsEnded; otherwise it stays queued
				// with no Run call.
				if (state != null && state.IsEnded)
				{
					state.Run();
				}
			}
		}
	}
}
