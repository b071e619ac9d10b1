// Base Minion Controller
using UnityEngine;

/// <summary>
/// Init stores the owning Minion before calling OnInit, so overrides can already use Owner there.
/// MyUpdate calls OnMyUpdate whether or not the controller is enabled; IsEnabled only reports the
/// flag that Enable and Disable set before their hooks run.
/// </summary>
public abstract class AMinionController : MonoBehaviour {
	private Minion _owner;
	private bool _isEnabled = false;

	public Minion Owner {
		get {
			return _owner;
		}
	}

	public bool IsEnabled {
		get {
			return _isEnabled;
		}
	}

	public void Init(Minion owner) {
		_owner = owner;
		OnInit();
	}

	public void MyUpdate() {
		OnMyUpdate();
	}

	protected virtual void OnInit() {
	}

	protected virtual void OnMyUpdate() {
	}

	public void Enable() {
		_isEnabled = true;
		OnMyEnable();
	}

	protected virtual void OnMyEnable() {
	}

	public void Disable() {
		_isEnabled = false;
		OnMyDisable();
	}

	protected virtual void OnMyDisable() {
	}
}

public abstract class AMinionPatrolController : AMinionController {
	private DefaultDelegate _onEndDel = null;
	private bool _isEnabledPatrol = false;

	public void EnablePatrol() {
		_isEnabledPatrol = true;
	}

	public void DisablePatrol() {
		_isEnabledPatrol = false;
	}

	protected void EndPatrol() {
		if(null != _onEndDel) {
			_onEndDel();
		}
	}

	protected override void OnMyUpdate() {
		if(false == _isEnabledPatrol) {
			return;
		}

		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		// 파괴자 X - 캐릭터 X의 거리가 DetectRange보다 같거나 작은 경우
		float distance = Owner.transform.position.x - character.transform.position.x;
		// The difference is signed, not absolute. With the minion at x 10, the character at x 4
		// and DetectRange 8, the difference is 6, which ends the patrol. A minion left of the
		// character gives a negative value and ends it too. EndPatrol does not disable the patrol,
		// so the callback runs again on each later update that passes this test.
		if(distance <= Owner.DataController.DetectRange) {
			EndPatrol();
			return;
		}

		OnPatrolUpdate();
	}

	protected virtual void OnPatrolUpdate() {
	}

	public void Run(DefaultDelegate onEndDel) {
		// The callback is stored before OnRun, so a subclass that ends the patrol while starting
		// still reaches it.
		_onEndDel = onEndDel;
		OnRun();
	}

	protected virtual void OnRun() {
	}
}
