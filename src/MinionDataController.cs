/*
 * Holds a minion's inspector-set tuning values and exposes them only through getters. Other
 * controllers read them through Owner.DataController. The move controller adds Gravity to vertical
 * speed, the patrol controllers use DetectRange, PatrolRange and the patrol speed bounds, and the
 * collision controller compares the owner's y against FallDeathY.
 */
using UnityEngine;

public class MinionDataController : AMinionController {
	[SerializeField] private MinionType _minionType;
	[SerializeField] private int _hp; // Control by outside
	/// <summary>
	/// Added to the vertical speed once per frame, scaled by frame time, so a negative value pulls
	/// the minion down.
	/// </summary>
	[SerializeField] private float _gravity;
	[SerializeField] private float _detectRange;
	[SerializeField] private float _patrolStartRange; // After this value, Start Patrol Action
	[SerializeField] private float _patrolRange;
	[SerializeField] private float _patrolSpeedMin;
	[SerializeField] private float _patrolSpeedMax;
	[SerializeField] private float _runSpeed;
	[SerializeField] private float _knockbackRange;
	[SerializeField] private float _knockbackDuration;
	[SerializeField] private float _fallDeathY;

	[SerializeField] private string _detectAudioName;

	public MinionType MinionType {
		get {
			return _minionType;
		}
	}

	public int Hp {
		get {
			return _hp;
		}
	}

	public float Gravity {
		get {
			return _gravity;
		}
	}

	public float DetectRange {
		get {
			return _detectRange;
		}
	}

	public float PatrolStartRange {
		get {
			return _patrolStartRange;
		}
	}

	public float PatrolRange {
		get {
			return _patrolRange;
		}
	}

	public float PatrolSpeedMin {
		get {
			return _patrolSpeedMin;
		}
	}

	public float PatrolSpeedMax {
		get {
			return _patrolSpeedMax;
		}
	}

	public float RunSpeed {
		get {
			return _runSpeed;
		}
	}

	public float KnockbackRange {
		get {
			return _knockbackRange;
		}
	}

	public float KnockbackDuration {
		get {
			return _knockbackDuration;
		}
	}

	public float FallDeathY {
		get {
			return _fallDeathY;
		}
	}

	public string DetectAudioName {
		get {
			return _detectAudioName;
		}
	}
}
