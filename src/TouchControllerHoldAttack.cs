/*
 * Turns touches into character state inputs by splitting the screen into halves: a finger that
 * starts on the left half drives control and control-hold, and one on the right drives attack and
 * attack-hold. Each new touch that is not on in-game UI becomes a TouchControllerUnit, whose down,
 * move and up callbacks send inputs to Owner.StateController. On either side, a long enough drag
 * with a full special-attack gauge fires the special attack and stops that unit. Units are dropped
 * when finished, or while time scale is 0.
 */
using UnityEngine;

public class TouchControllerHoldAttack : TouchController {
	
	TouchControllerUnit _leftUnit;
	TouchControllerUnit _rightUnit;
	bool _reverseTouch2 = false;
	
	// Use this for initialization
	protected override void OnInit () {
		base.OnInit ();
	}
	
	protected override void OnMyUpdate() {
		
		// While time scale is 0 both units are discarded, so a touch held across the pause is not
		// picked up again afterward.
		if (Time.timeScale == 0)
		{
			_leftUnit= null;
			_rightUnit= null;
			return;
		}
		
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				// The UI ray is cast from the touch position, so a touch
				// that lands on in-game UI is skipped and never becomes a control unit.
				Ray ray= MyUIInGame.instance.MyCamera.ScreenPointToRay(touch.position);
				int layer= 1 << LayerMask.NameToLayer(Common.LayerNameInGameUI);
				if (Physics.Raycast(ray, Mathf.Infinity, layer))
				{
					continue;
				}
					// Setting _reverseTouch2 swaps the halves, so right-half touches then feed the
					// left unit. A new touch on a side replaces any unit already there.
					if(_reverseTouch2)
					{
						Debug.Log("TouchControllerHoldAttack*******************in3");
						if(touch.position.x > Screen.width/2)
						{	
							_leftUnit= new TouchControllerUnit(touch.fingerId, new DelegateTouchControllerUnit(OnLeftTouchDown), new DelegateTouchControllerUnit(OnLeftTouchMove), new DelegateTouchControllerUnit(OnLeftTouchUp));
						}
						else
						{
							_rightUnit= new TouchControllerUnit(touch.fingerId, new DelegateTouchControllerUnit(OnRightTouchDown), new DelegateTouchControllerUnit(OnRightTouchMove), new DelegateTouchControllerUnit(OnRightTouchUp));
						}
					}
					else
					{
						Debug.Log("TouchControllerHoldAttack*******************in4");
						// Screen.width/2 is integer division; a touch exactly at the midpoint goes
						// to the right unit.
						if(touch.position.x < Screen.width/2)
						{	
							_leftUnit= new TouchControllerUnit(touch.fingerId, new DelegateTouchControllerUnit(OnLeftTouchDown), new DelegateTouchControllerUnit(OnLeftTouchMove), new DelegateTouchControllerUnit(OnLeftTouchUp));
						}
						else
						{
							_rightUnit= new TouchControllerUnit(touch.fingerId, new DelegateTouchControllerUnit(OnRightTouchDown), new DelegateTouchControllerUnit(OnRightTouchMove), new DelegateTouchControllerUnit(OnRightTouchUp));
						}
					}
	
			}
			
			// Updates are forwarded only while the finger stays in its own half (the end of a touch
			// is always forwarded), so dragging across the middle freezes that unit until the finger
			// comes back or lifts.
			if(_reverseTouch2)
			{
				if (_leftUnit != null && _leftUnit.FingerId == touch.fingerId)
				{
					if(touch.position.x > Screen.width/2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						_leftUnit.UpdateTouch(touch);
					}
				}
				
				if (_rightUnit != null && _rightUnit.FingerId == touch.fingerId)
				{
					if(touch.position.x < Screen.width/2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						_rightUnit.UpdateTouch(touch);
					}
				}
			}
			else
			{
				if (_leftUnit != null && _leftUnit.FingerId == touch.fingerId)
				{
					if(touch.position.x < Screen.width/2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						_leftUnit.UpdateTouch(touch);
					}
				}
				
				if (_rightUnit != null && _rightUnit.FingerId == touch.fingerId)
				{
					if(touch.position.x > Screen.width/2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						_rightUnit.UpdateTouch(touch);
					}
				}
			}
		}
		
		// Finished units are cleared only after every touch of this frame has been processed.
		if (_leftUnit != null && _leftUnit.IsFinished())
		{
			_leftUnit= null;
		}
		
		if (_rightUnit != null && _rightUnit.IsFinished())
		{
			_rightUnit= null;
		}
	}
	
	/// <summary>
	/// Drag distance from the touch start, in screen pixels, beyond which a full gauge turns a drag
	/// into a special attack; _currTime is the countdown between left-side ControlHold inputs.
	/// </summary>
	float _specialAttackDragLength2 = 50f;
	float _currTime = 0.2f;
	
	
	void OnLeftTouchDown(TouchControllerUnit unit)
	{
		Owner.StateController.Input(StateInputType.Control, null);
	}
	
	void OnLeftTouchMove(TouchControllerUnit unit)
	{
		float dragLength = Vector3.Distance(unit.Touch.position, unit.StartPos);
		// ControlHoldEnd is sent first so the hold in progress is closed before the special
		// attack.
		if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && dragLength > _specialAttackDragLength2)
		{
			Owner.StateController.Input(StateInputType.ControlHoldEnd, null);
			Owner.StateController.Input(StateInputType.SpecialAttack, null);
			unit.Stop();
		}
		else
		{
			// Sends ControlHold once per 0.2 s of move callbacks; the countdown is shared across
			// touches and not reset on touch down, so a new hold can fire sooner.
			_currTime -= Time.deltaTime;
			if(_currTime < 0f)
			{
				_currTime = 0.2f;
				Owner.StateController.Input(StateInputType.ControlHold, null);
			}
		}
	}
	
	void OnLeftTouchUp(TouchControllerUnit unit)
	{
		Owner.StateController.Input(StateInputType.ControlHoldEnd, null);
	}
	
	void OnRightTouchDown(TouchControllerUnit unit)
	{
		Owner.StateController.Input(StateInputType.Attack, null);
	}
	
	void OnRightTouchMove(TouchControllerUnit unit)
	{
		float dragLength= Vector3.Distance(unit.Touch.position, unit.StartPos);
		if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && dragLength > _specialAttackDragLength2)
		{
			Owner.StateController.Input(StateInputType.SpecialAttack, null);
			
			unit.Stop();
		}
		else
		{
			// Unlike the left side, AttackHold is sent on every move callback with no countdown.
			Owner.StateController.Input(StateInputType.AttackHold, null);
		}
	}
	
	void OnRightTouchUp(TouchControllerUnit unit)
	{
		Owner.StateController.Input(StateInputType.AttackHoldEnd, null);
	}
	
}
