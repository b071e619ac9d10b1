/*
 * Moves a minion through a CharacterController each update. Gravity builds up vertical speed,
 * horizontal speed comes from SetCurrSpeedX, and facing flips the x scale of a body transform.
 * After each move it measures how far the body actually went. It stores that as the new vertical
 * speed and reports a block when horizontal progress falls short.
 */
using UnityEngine;

public class MinionMoveController : AMinionController {
	[SerializeField] private CharacterController _characterController;
	[SerializeField] private Transform _directionBody;

	private float _currSpeedX = 0f;
	private float _currSpeedY = 0f;

	private Vector3 _lastPos;

	public MinionMoveController() {
	}

	protected override void OnMyEnable() {
		_currSpeedX = 0;

		_characterController.enabled = true;
		_lastPos = _characterController.transform.position;
		
		LookLeft();
	}

	protected override void OnMyDisable() {
		_characterController.enabled = false;
	}

	public float CurrSpeedX {
		get {
			return _currSpeedX;
		}
	}

	public void SetCurrSpeedX(float speedX) {
		_currSpeedX = speedX;
	}

	public void LookLeft() {
		_directionBody.localScale = new Vector3(-1f, 1f, 1f);
	}

	public void LookRight() {
		_directionBody.localScale = new Vector3(1f, 1f, 1f);
	}

	protected override void OnInit() {
		_lastPos = _characterController.transform.position;
	}

	protected override void OnMyUpdate() {
		// Save AddForce Per Time
		float addSpeedY = Owner.DataController.Gravity * Time.deltaTime;
		_currSpeedY += addSpeedY;
		
		// Move
		Vector3 motion = new Vector3(_currSpeedX, _currSpeedY, 0) * Time.deltaTime;
		_characterController.Move(motion);
		
		// Calculate Current Speed Y
		_currSpeedY = (_characterController.transform.position.y - _lastPos.y) / Time.deltaTime;

		// Blocked check
		if(IsBlocked(_lastPos, _characterController.transform.position, motion)) {
			Owner.StateController.InputBlock();
		}

		_lastPos = _characterController.transform.position;
	}

	private bool IsBlocked(Vector3 lastPos, Vector3 currPos, Vector3 motion) {
		float dx = currPos.x - lastPos.x;
		dx = Mathf.Abs(dx);
		float absMx = Mathf.Abs(motion.x);
		// Blocked means moving less than half the requested horizontal distance: requested 0.2 and
		// moved 0.05 gives 0.05 < 0.1. With no horizontal motion this test is never true.
		if(dx < (absMx / 2)) {
			return true;
		}

		return false;
	}

	public bool IsLanded() {
		return _characterController.isGrounded;
	}
}
