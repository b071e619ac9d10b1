/*
 * Follows one finger by its id and turns its phases into down, move and up callbacks for
 * TouchController. UpdateTouch stores the latest Touch and phase and picks the callback: Began
 * gives down, Moved and Stationary give move, and Ended and Canceled give up. IsFinished lets the
 * owner drop the unit after an end, a cancel or a Stop.
 */
using UnityEngine;

public class TouchControllerUnit {

    private readonly int _fingerId;
    private TouchPhase _touchPhase;

    private Vector2 _startPos;
    private Vector2 _lastPos;

    private Touch _touch;
    private bool _isStopped;

    private DelegateTouchControllerUnit _onTouchDownDel;
    private DelegateTouchControllerUnit _onTouchMoveDel;
    private DelegateTouchControllerUnit _onTouchUpDel;

    public TouchControllerUnit(int fingerId, DelegateTouchControllerUnit onTouchDownDel, DelegateTouchControllerUnit onTouchMoveDel, DelegateTouchControllerUnit onTouchUpDel) {
        _fingerId = fingerId;
        _onTouchDownDel = onTouchDownDel;
        _onTouchMoveDel = onTouchMoveDel;
        _onTouchUpDel = onTouchUpDel;
    }

    public int FingerId { get { return _fingerId; } }
    public TouchPhase TouchPhase { get { return _touchPhase; } }

    public Vector2 StartPos { get { return _startPos; } }
    public Vector2 LastPos { get { return _lastPos; } }

    public Touch Touch { get { return _touch; } }

    public void Stop() {
        _isStopped = true;
    }

    public bool IsFinished() {

        // A stopped unit counts as finished even while the finger is still down, and Stop itself
        // fires no callback.
        if (_isStopped) {
            return true;
        }

        switch (_touchPhase) {
            case TouchPhase.Canceled:
            case TouchPhase.Ended:
                return true;
        }
        return false;
    }

    public void UpdateTouch(Touch touch) {
        _touch = touch;
        _touchPhase = touch.phase;

        switch (touch.phase) {
            case TouchPhase.Began:
                UpdateTouchDown(touch);
                break;
            case TouchPhase.Moved:
            case TouchPhase.Stationary:
                UpdateTouchMove(touch);
                break;
            case TouchPhase.Canceled:
            case TouchPhase.Ended:
                UpdateTouchUp(touch);
                break;
        }
    }

    private void UpdateTouchDown(Touch touch) {
        // StartPos is set before the down callback and LastPos after each callback. Inside a move
        // callback, LastPos therefore still holds the previous frame's position while Touch holds
        // the current one.
        _startPos = touch.position;
        _onTouchDownDel(this);
        _lastPos = touch.position;
    }

    private void UpdateTouchMove(Touch touch) {
        _onTouchMoveDel(this);
        _lastPos = touch.position;
    }

    private void UpdateTouchUp(Touch touch) {
        // LastPos is not updated on up, so it keeps the last position seen before the finger
        // lifted.
        _onTouchUpDel(this);
    }
}
