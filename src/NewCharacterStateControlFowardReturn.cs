/*
 * Moves the character forward with gravity off, under a force that grows each frame, then turns it
 * back. A tread, a landing or a hit with a parameter switches it to Return. Return runs for
 * ReturnDuration, or until the character reaches the camera-relative start X, and then hands off
 * to a gravity fall or to the Run state. The state machine goes Foward, Return, None. Once it is
 * in None, the tread, land and hit inputs go to the base handlers. Gravity-free movement is
 * switched on in OnRun and off both on the fall hand-off and in OnEnd.
 */
using UnityEngine;

public class NewCharacterStateControlFowardReturn : ANewCharacterStateControl
{
    private enum State
    {
        None,
        Foward,
        Return
    }

    /// <summary>
    /// Looked up in OnRun; it supplies the forward and return forces, their accelerations, and
    /// ReturnDuration.
    /// </summary>
    private CharacterActionUnitControllerFowardReturn unitContoller;

    /// <summary>
    /// None means the dash is over and the character is falling under gravity.
    /// </summary>
    private NewCharacterStateControlFowardReturn.State _curActionState = NewCharacterStateControlFowardReturn.State.Foward;

    /// <summary>
    /// Reduced every frame in every phase, but only checked in Return, where it is reset to
    /// ReturnDuration.
    /// </summary>
    private float _curDuration;

    /// <summary>
    /// A velocity-like vector: each frame the acceleration times deltaTime is added to it, and the
    /// result times deltaTime is the move.
    /// </summary>
    private Vector2 _curForce = Vector2.zero;

    public NewCharacterStateControlFowardReturn(CharacterStateType characterStateType, CharacterControlType characterControlType, int controlIndex)
        : base(characterStateType, characterControlType, controlIndex)
    {
    }

    protected override void OnRun()
    {
        base.OnRun();
        _curDuration = 0f;
        unitContoller = Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex) as CharacterActionUnitControllerFowardReturn;
        if (null == unitContoller)
        {
            Debug.LogError($"[NewCharacterStateControlFowardReturn] unitController null , ControlIndex : {ControlIndex}");
            return;
        }

        _curActionState = NewCharacterStateControlFowardReturn.State.Foward;
        _curForce = unitContoller.ForwardForce;
        // Vertical force and lift are zeroed so that only AdditionalMove moves the character while
        // the dash runs.
        Owner.MoveController.SetForce(0f);
        Owner.MoveController.SetAddForce(0f);
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType(), false, false);
        CharacterSoundMapData sound = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (sound != null)
            Owner.EffectController.PlayEffect(sound.GetSoundName("SpecialJump"));

        SetEnableGravityFreeMove(true);
    }

    protected override void OnEnd()
    {
        SetEnableGravityFreeMove(false);
        base.OnEnd();
    }

    private void SetEnableGravityFreeMove(bool enable)
    {
        // Has an effect only when the move controller is a GravityFreeMoveController; otherwise
        // the call does nothing.
        var moveController = Owner.MoveController as GravityFreeMoveController;
        if (null != moveController)
        {
            if (enable)
            {
                moveController.StartGravityFreeState();
            }
            else
            {
                moveController.StopGravityFreeState();
            }
        }
    }

    protected override void OnInputControl(object param)
    {
        NextControl();
    }

    protected override void OnInputTread(object param)
    {
        // A tread in Foward turns the character back, a tread in Return is ignored, and after the
        // hand-off the base handles it.
        if (_curActionState == NewCharacterStateControlFowardReturn.State.Foward)
        {
            ChangeReturnState();
        }
        else if (_curActionState == NewCharacterStateControlFowardReturn.State.Return)
        {
        }
        else
        {
            base.OnInputTread(param);
        }
    }

    protected override void OnInputLand(object param)
    {
        if (_curActionState == NewCharacterStateControlFowardReturn.State.Foward)
        {
            // A landing that really touches ground turns the character back; otherwise the dash
            // drops straight into a fall.
            bool isLand = Owner.MoveController.IsLanded();
            if (isLand)
            {
                ChangeReturnState();
            }
            else
            {
                ChangeJumpDownState();
            }
        }
        else if (_curActionState == NewCharacterStateControlFowardReturn.State.Return)
        {
        }
        else
        {
            base.OnInputLand(param);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        _curDuration -= Time.deltaTime;
        if (_curActionState == NewCharacterStateControlFowardReturn.State.Foward)
        {
            // Example: with ForwardForce (4,0), an acceleration of (2,0) and a deltaTime of 0.1,
            // the force becomes (4.2,0) and the character moves (0.42,0).
            _curForce += unitContoller.ForwardAccelerationForce * Time.deltaTime;
            Owner.MoveController.AdditionalMove(_curForce * Time.deltaTime);
        }
        else if (_curActionState == NewCharacterStateControlFowardReturn.State.Return)
        {
            // A timed-out return hands off and skips this frame's move.
            if (_curDuration < 0f)
            {
                ChangeJumpDownState();
                return;
            }

            // The back point is the camera container X plus the configured character start X, so
            // it moves with the camera.
            float backPointX = Play.Instance.MainCameraContainerTransform.position.x +
                               Play.Instance.PlayDataController.CharacterStartPos.x;
            // Reaching the back point hands off, but this frame's return move below still runs.
            if (Owner.transform.position.x <= backPointX)
            {
                ChangeJumpDownState();
            }

            _curForce += unitContoller.ReturnAccelerationForce * Time.deltaTime;
            Owner.MoveController.AdditionalMove(_curForce * Time.deltaTime);
        }
    }

    protected override void OnInputBeAttacked(object param)
    {
        // A hit without a parameter always goes to the base handler, whatever the phase.
        if (null == param)
        {
            base.OnInputBeAttacked(param);
            return;
        }

        // A hit in either dash phase restarts Return, so each new hit resets the duration and the
        // force.
        if (_curActionState == NewCharacterStateControlFowardReturn.State.Foward)
        {
            ChangeReturnState();
        }
        else if (_curActionState == NewCharacterStateControlFowardReturn.State.Return)
        {
            ChangeReturnState();
        }
        else
        {
            base.OnInputBeAttacked(param);
        }
    }

    private void ChangeReturnState()
    {
        // Called again while already returning, this restarts the timer and the force from the
        // unit values.
        _curActionState = NewCharacterStateControlFowardReturn.State.Return;
        _curDuration = unitContoller.ReturnDuration;
        _curForce = unitContoller.ReturnForce;
    }

    private void ChangeJumpDownState()
    {
        // Gravity-free movement is switched off first, so a fall or the Run state starts with
        // normal physics.
        SetEnableGravityFreeMove(false);

        if (Owner.MoveController.IsLanded())
        {
            // Already on the ground, the state hands straight over to Run.
            Owner.StateController.ReplaceState(CharacterStateType.Run);
        }
        else
        {
            float gravity = Owner.DataController.Gravity;
            Owner.MoveController.SetForce(gravity);
            Owner.MoveController.SetAddForce(0f);

            // Once in None, later tread, land and hit inputs fall through to the base handlers.
            _curActionState = NewCharacterStateControlFowardReturn.State.None;
        }
    }
}
