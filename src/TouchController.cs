/*
 * Turns screen touches into state inputs on Android and iOS. A finger on the left half drives the
 * Control inputs, a finger on the right half drives Attack, and a long drag on either with a full
 * gauge fires SpecialAttack. OnMyUpdate gives each new touch that misses the in-game UI its own
 * TouchControllerUnit by screen half, with the halves swapped when ReverseTouch is set. It passes
 * that finger's later phases to the unit and drops units that have finished. The units call back
 * into the handler methods below.
 */
using UnityEngine;

public class TouchController : AController {

    private TouchControllerUnit _leftUnit;
    private TouchControllerUnit _rightUnit;
    private bool _reverseTouch; 

    [SerializeField]
    private float _specialAttackDragLength = 50f;

    protected override void OnInit() {
        switch (Application.platform) {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                break;
            default:
                // Off Android and iOS the component removes itself. Destroy takes effect after the
                // frame, so the rest of OnInit still runs.
                Destroy(this);
                break;
        }

        if ((Object)null != Play.Instance)
            _reverseTouch = Play.Instance.PlayDataController.ReverseTouch;
    }
    protected override void OnMyUpdate() {

        if (Time.timeScale == 0f)
        {
            // While paused, both units are dropped without their up callbacks, so no
            // ControlHoldEnd is sent for a finger held through the pause.
            _leftUnit = null;
            _rightUnit = null;
            return;
        }

        foreach (var touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                Ray ray = MyUIInGame.instance.MyCamera.ScreenPointToRay(touch.position);
                // The mask has only the in-game UI layer set; a new touch whose ray hits that
                // layer starts no unit and is skipped.
                LayerMask mask = 1 << LayerMask.NameToLayer(Common.LayerNameInGameUI);

                if(Physics.Raycast(ray, Mathf.Infinity, mask)) {
                    continue;
                }
                // Reverse mode swaps the halves: a touch on the right half feeds the Control
                // callbacks and one on the left feeds Attack.
                if (_reverseTouch)
                {
                    if (touch.position.x > Screen.width / 2)
                    {
                        // A new touch on a side that already has a unit replaces that unit without
                        // calling its up callback.
                        _leftUnit = new TouchControllerUnit(touch.fingerId, OnLeftTouchDown, OnLeftTouchMove, OnLeftTouchUp);
                    }
                    else
                    {
                        _rightUnit = new TouchControllerUnit(touch.fingerId, OnRightTouchDown, OnRightTouchMove, OnRightTouchUp);
                    }
                }
                else
                {
                    // Screen.width / 2 is integer division; for example, a width of 1081 splits at
                    // 540.
                    if (touch.position.x < Screen.width / 2)
                    {
                        _leftUnit = new TouchControllerUnit(touch.fingerId, OnLeftTouchDown, OnLeftTouchMove, OnLeftTouchUp);
                    }
                    else
                    {
                        _rightUnit = new TouchControllerUnit(touch.fingerId, OnRightTouchDown, OnRightTouchMove, OnRightTouchUp);
                    }
                }
            }

            if (_reverseTouch) {
                if (_leftUnit != null && _leftUnit.FingerId == touch.fingerId) {
                    // Updates stop once the finger crosses to the other half, but the end of the
                    // touch is always passed on.
                    if (touch.position.x > Screen.width / 2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        _leftUnit.UpdateTouch(touch);
                    }
                }
                if (_rightUnit != null && _rightUnit.FingerId == touch.fingerId) {
                    if (touch.position.x < Screen.width / 2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        _rightUnit.UpdateTouch(touch);
                    }
                }
            }
            else {
                if (_leftUnit != null && _leftUnit.FingerId == touch.fingerId) {
                    if (touch.position.x < Screen.width / 2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        _leftUnit.UpdateTouch(touch);
                    }
                }
                if (_rightUnit != null && _rightUnit.FingerId == touch.fingerId) {
                    if (touch.position.x > Screen.width / 2 || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        _rightUnit.UpdateTouch(touch);
                    }
                }
            }
        }

        // Units are cleared only after every touch has been handled, so a unit that was stopped or
        // ended this frame gets no updates from the next frame on.
        if (_leftUnit != null && _leftUnit.IsFinished()) {
            _leftUnit = null;
        }

        if (_rightUnit != null && _rightUnit.IsFinished()) {
            _rightUnit = null;
        }
    }

    private void OnLeftTouchDown(TouchControllerUnit unit) {
        Owner.StateController.Input(StateInputType.Control);
    }

    private void OnLeftTouchMove(TouchControllerUnit unit) {
        
        // The drag is measured in screen pixels from the start position, not from the last frame.
        // Example: from (100, 200) to (140, 230) is exactly 50, which is not above the default
        // threshold, so ControlHold is sent; at (141, 231) the distance is about 51.4 and the
        // special attack fires.
        float dist = Vector3.Distance(unit.Touch.position, unit.StartPos);

        if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && dist > _specialAttackDragLength) {
            // ControlHoldEnd is sent before SpecialAttack so the hold closes first. After Stop the
            // unit is dropped at the end of this update, and its up callback never runs.
            Owner.StateController.Input(StateInputType.ControlHoldEnd);
            Owner.StateController.Input(StateInputType.SpecialAttack);
            unit.Stop();
        }
        else {
            // Moved and Stationary both come here, so ControlHold is sent every frame the finger
            // stays on its half short of the special drag.
            Owner.StateController.Input(StateInputType.ControlHold);
        }
    }

    private void OnLeftTouchUp(TouchControllerUnit unit) {
        Owner.StateController.Input(StateInputType.ControlHoldEnd);
    }

    private void OnRightTouchDown(TouchControllerUnit unit) {
        Owner.StateController.Input(StateInputType.Attack);
    }

    private void OnRightTouchMove(TouchControllerUnit unit) {
        
        float dist = Vector3.Distance(unit.Touch.position, unit.StartPos);

        if (Play.Instance.PlayInfo.IsFullSpecialAttackGauge() && dist > _specialAttackDragLength) {
            Owner.StateController.Input(StateInputType.SpecialAttack);
            unit.Stop();
        }
        
    }

    private void OnRightTouchUp(TouchControllerUnit unit) {
        
    }
}
