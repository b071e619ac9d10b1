/*
 * Holds the minion's current state and forwards updates and every Input call to it. Only
 * ReplaceState adds to the list, and it leaves exactly one state each time it runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinionStateController : AMinionController {
	private List<AMinionState> _stateQueue = new List<AMinionState>();

	public MinionStateController() {
	}

	public void ReplaceState(AMinionState minionState) {
		// All Cancel
		int count = _stateQueue.Count;
		// Only the first, current state is ended; every state, the first included, is then
		// cancelled before the list is cleared.
		for(int i = 0; i < count; i++) {
			if(0 == i) {
				_stateQueue[i].End();
			}

			_stateQueue[i].Cancel();
		}
		_stateQueue.Clear();

		// Add
		_stateQueue.Add(minionState);
		// The owner is set before Run so the new state can use it while starting.
		minionState.Owner = Owner; 

		minionState.Run();
	}

	// Get first mst(for outside)
	public AMinionState GetCurrMinionState() {
		if(0 < _stateQueue.Count) {
			return _stateQueue[0];
		}

		return null;
	}
	
	public MinionStateType GetCurrMinionStateType() {
		AMinionState mst = GetCurrMinionState();
		if(null == mst) {
			return MinionStateType.none;
		}

		return mst.MinionStateType;
	}

	protected override void OnMyUpdate() {
		// Update First mst
		AMinionState mst = GetCurrMinionState();
		mst.Update();
	}

	public void InputBeAttacked() {
		AMinionState mst = GetCurrMinionState();
		mst.InputBeAttacked();
	}

	public void InputOneShotDeath() {
		AMinionState mst = GetCurrMinionState();
		mst.InputOneShotDeath();
	}

	public void InputFallDeath() {
		AMinionState mst = GetCurrMinionState();
		mst.InputFallDeath();
	}

	public void InputBlock() {
		AMinionState mst = GetCurrMinionState();
		mst.InputBlock();
	}

	public void InputFall() {
		AMinionState mst = GetCurrMinionState();
		mst.InputFall();
	}

	public void InputDefense() {
		AMinionState mst = GetCurrMinionState();
		mst.InputDefense();
	}
}
