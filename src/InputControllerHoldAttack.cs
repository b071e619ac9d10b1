/*
 * Turns mouse or touch input into state-machine inputs. A press on the left half of the screen
 * starts control and a press on the right half starts an attack, and holding sends hold inputs.
 * Dragging past SpecialAttackDragThreshold while the gauge is full fires a one-time switch.
 * _touchEnded then blocks hold inputs until the next press, and a paused game sets it too. The
 * right mouse button drives the attack path directly.
 */
using UnityEngine;

public class InputControllerHoldAttack : InputController
{
	private Vector3 _touchDownPos;

	private bool _isLeftTouch;

	private bool _touchEnded = true;

	protected override void OnMyUpdate()
	{
		if (Time.timeScale == 0f)
		{
			_touchEnded = true;
			return;
		}
		// Scaled into Common.ScreenWidth units, so drag distances do not depend on the device
		// resolution; for example, a 1920-pixel screen with a width of 960 halves every position.
		Vector3 mousePosition = Input.mousePosition * (Common.ScreenWidth / (float)Screen.width);
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = MyUIInGame.instance.MyCamera.ScreenPointToRay(Input.mousePosition);
			int mask = 1 << LayerMask.NameToLayer(Common.LayerNameInGameUI);
			// A press over the in-game UI layer returns early, which also skips this frame's hold
			// and release handling.
			if (Physics.Raycast(ray, float.PositiveInfinity, mask))
			{
				return;
			}
			if (Input.mousePosition.x < (float)(Screen.width / 2))
			{
				LeftScreenTouchDown(mousePosition);
			}
			else
			{
				RightScreenTouchDown(mousePosition);
			}
		}
		if (Input.GetMouseButton(0))
		{
			// _isLeftTouch remembers the side chosen at the press, so dragging across the middle
			// keeps sending inputs for the original side.
			if (_isLeftTouch)
			{
				LeftScreenTouch(mousePosition);
			}
			else
			{
				RightScreenTouch(mousePosition);
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (_isLeftTouch)
			{
				LeftScreenTouchUp(mousePosition);
			}
			else
			{
				RightScreenTouchUp(mousePosition);
			}
		}
		if (Input.GetMouseButtonDown(1))
		{
			Owner.StateController.Input(StateInputType.Attack);
		}
		if (Input.GetMouseButton(1))
		{
			// The right button clears _touchEnded on hold and on release, so an earlier ended
			// touch does not block its hold inputs.
			_touchEnded = false;
			RightScreenTouch(mousePosition);
		}
		if (Input.GetMouseButtonUp(1))
		{
			_touchEnded = false;
			RightScreenTouchUp(mousePosition);
		}
	}

	private void LeftScreenTouchDown(Vector3 mousePosition)
	{
		_isLeftTouch = true;
		_touchEnded = false;
		Owner.StateController.Input(StateInputType.Control);
		_touchDownPos = mousePosition;
	}

	private void RightScreenTouchDown(Vector3 mousePosition)
	{
		_isLeftTouch = false;
		_touchEnded = false;
		Owner.StateController.Input(StateInputType.Attack);
		_touchDownPos = mousePosition;
	}

	private void LeftScreenTouch(Vector3 mousePosition)
	{
		if (!_touchEnded)
		{
			float num = Vector3.Distance(mousePosition, _touchDownPos);
			if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && num > SpecialAttackDragThreshold)
			{
				// ControlHoldEnd is sent before SpecialAttack so the control hold closes first,
				// and _touchEnded then stops any more holds until release.
				Owner.StateController.Input(StateInputType.ControlHoldEnd);
				Owner.StateController.Input(StateInputType.SpecialAttack);
				_touchEnded = true;
			}
			else
			{
				Owner.StateController.Input(StateInputType.ControlHold);
			}
		}
	}

	private void RightScreenTouch(Vector3 mousePosition)
	{
		if (!_touchEnded)
		{
			float num = Vector3.Distance(mousePosition, _touchDownPos);
			if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && num > SpecialAttackDragThreshold)
			{
				// A right-side drag with a full gauge sends ControlHold once, not SpecialAttack.
				Owner.StateController.Input(StateInputType.ControlHold);
				_touchEnded = true;
			}
			else
			{
				Owner.StateController.Input(StateInputType.AttackHold);
			}
		}
	}

	private void LeftScreenTouchUp(Vector3 mousePosition)
	{
		if (!_touchEnded)
		{
			Owner.StateController.Input(StateInputType.ControlHoldEnd);
			_touchEnded = true;
		}
	}

	private void RightScreenTouchUp(Vector3 mousePosition)
	{
		// Unlike the left release, this always sends AttackHoldEnd, even after the touch has
		// already ended.
		Owner.StateController.Input(StateInputType.AttackHoldEnd);
	}
}
