/*
 * Turns mouse input into state inputs for the owner on non-mobile platforms; on iPhone and Android
 * it destroys itself at init. A press is assigned to a control side or an attack side by screen
 * half, swapped when reverse touch is on, and sends one input at once. While the button stays
 * down, hold inputs follow each frame, and a drag past the threshold with a full gauge becomes a
 * special attack. _touchEnded blocks further hold handling for the rest of a press. A right click
 * sends Attack directly.
 */
using UnityEngine;

public class InputController : AController
{
	[SerializeField] private float _specialAttackDragThreshold;

	private Vector3 _touchDownPos;
	private bool _isLeftTouch;
	private bool _reverseTouch;
	
	private bool _touchEnded = true;

	public float SpecialAttackDragThreshold
	{
		get { return this._specialAttackDragThreshold; }
	}

	protected override void OnInit()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			Destroy(this);
			break;
		}
		if (null != Play.Instance)
		{
			_reverseTouch = Play.Instance.PlayDataController.ReverseTouch;
		}
	}

	protected override void OnMyUpdate()
	{
		if (Time.timeScale == 0f)
		{
			// While time is paused, any press in progress is ended, so resuming with the button
			// still held sends no hold inputs.
			_touchEnded = true;
			return;
		}

		// The position is scaled to the reference width Common.ScreenWidth so the drag threshold
		// works in reference units. The raw position is still used for the raycast and the
		// half-screen split.
		Vector3 mousePosition = Input.mousePosition * (Common.ScreenWidth / Screen.width);

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = MyUIInGame.instance.MyCamera.ScreenPointToRay(Input.mousePosition);
			int layerMask = 1 << LayerMask.NameToLayer(Common.LayerNameInGameUI);
			// A press that starts on the in-game UI layer ends this update, so nothing is sent for
			// it this frame.
			if (Physics.Raycast(ray, Mathf.Infinity, layerMask))
			{
				return;
			}
			if (Input.mousePosition.x < Screen.width/2)
			{
				if (_reverseTouch)
				{
					RightScreenTouchDown(mousePosition);
				}
				else
				{
					LeftScreenTouchDown(mousePosition);
				}
			}
			else
			{
				if (_reverseTouch)
				{
					LeftScreenTouchDown(mousePosition);
				}
				else
				{
					RightScreenTouchDown(mousePosition);
				}
			}
		}
		// Hold handling also runs on the frame of the press, right after the touch-down input.
		if (Input.GetMouseButton(0))
		{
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
			// Only releases on the control side send ControlHoldEnd, and only if the press was not
			// already ended by a special attack or a pause.
			if (_isLeftTouch)
			{
				LeftScreenTouchUp(mousePosition);
			}
		}
		
		if (Input.GetMouseButtonDown(1))
		{
			Owner.StateController.Input(StateInputType.Attack, null);
		}
	}

	private void LeftScreenTouchDown(Vector3 mousePosition)
	{
		_isLeftTouch = true;
		_touchEnded = false;
		
		Owner.StateController.Input(StateInputType.Control, null);
		_touchDownPos = mousePosition;
	}
	
	private void RightScreenTouchDown(Vector3 mousePosition)
	{
		_isLeftTouch = false;
		_touchEnded = false;
		
		Owner.StateController.Input(StateInputType.Attack, null);
		_touchDownPos = mousePosition;
	}
	
	private void LeftScreenTouch(Vector3 mousePosition)
	{
		if (_touchEnded)
		{
			return;
		}
		float dist = Vector3.Distance(mousePosition, _touchDownPos);
		// Example: with a full gauge, a threshold of 50 and a drag of 60 reference units,
		// ControlHoldEnd and then SpecialAttack are sent and the press ends. Below the threshold,
		// ControlHold is sent every frame.
		if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && dist > _specialAttackDragThreshold)
		{
			Owner.StateController.Input(StateInputType.ControlHoldEnd, null);
			Owner.StateController.Input(StateInputType.SpecialAttack, null);
			_touchEnded = true;
		}
		else
		{
			Owner.StateController.Input(StateInputType.ControlHold, null);
		}
	}
	
	private void RightScreenTouch(Vector3 mousePosition)
	{
		if (_touchEnded)
		{
			return;
		}
		float dist = Vector3.Distance(mousePosition, _touchDownPos);
		// On the attack side, a drag past the threshold with a full gauge sends ControlHold once
		// and ends the press; shorter drags send nothing.
		if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && dist > _specialAttackDragThreshold)
		{
			Owner.StateController.Input(StateInputType.ControlHold, null);
			_touchEnded = true;
		}
	}
	
	private void LeftScreenTouchUp(Vector3 mousePosition)
	{
		if (_touchEnded)
		{
			return;
		}
		Owner.StateController.Input(StateInputType.ControlHoldEnd, null);
		_touchEnded = true;
	}
	
	private void RightScreenTouchUp(Vector3 mousePosition)
	{
		
	}
}
