/*
 * Keeps a minion's current hit points. InitHp sets them and DecreaseHp subtracts one, stopping at
 * zero, so 1 gives 0 and 0 stays 0.
 */
using UnityEngine;

public class MinionInfoController : AMinionController {
	private int _hp; // Control by outside

	public MinionInfoController() {
	}

	public int Hp {
		get {
			return _hp;
		}
	}

	public void InitHp(int hp) {
		_hp = hp;
	}

	public int DecreaseHp() {
		--_hp;
		if(_hp < 0) {
			_hp = 0;
		}

		return _hp;
	}
}
