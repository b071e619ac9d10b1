/*
 * Runs a held jump. OnRun caps the height, applies the unit force, plays the jump sound and stores
 * the loop sound name. Each Control or ControlHold input re-applies the cap and the force, starts
 * the loop once per hold and sets _isInputControlSet. OnUpdate ends the hold through
 * OnInputControlHoldEnd when a frame had no such input, then clears the flag, so the input must
 * come again every frame. Ending the hold applies gravity, plays jump-down and stops the loop, and
 * OnEnd also removes the height cap.
 */
using UnityEngine;

public class NewCharacterStateControlHold : ANewCharacterStateControl
{
    /// <summary>
    /// Backed by _soundName, which OnRun fills from the sound map using the unit's SoundName.
    /// </summary>
    public string holdSoundName
    {
        get { return _soundName; }
        set { _soundName = value; }
    }

    /// <summary>
    /// True from the first control input of a hold until the hold ends, so the loop sound starts
    /// once per hold; subclasses set it too.
    /// </summary>
    public bool IsHolding
    {
        get
        {
            return _isHolding;
        }
        set
        {
            _isHolding = value;  
        }
    }

    /// <summary>
    /// Marks that this frame had a control input; OnUpdate reads it and then clears it.
    /// </summary>
    public bool IsInputControlSet
    {
        get
        {
            return _isInputControlSet;
        }
        set
        {
            _isInputControlSet = value;
        }
    }

    private bool _isHolding;

    private string _soundName;

    private bool _isInputControlSet;

    public NewCharacterStateControlHold(CharacterStateType characterStateType, CharacterControlType characterControlType, int controlIndex) 
        : base(characterStateType, characterControlType, controlIndex)
    {
    }

    protected override void OnRun()
    {
        base.OnRun();
        // The Jump effect plays only when the jump starts from the ground.
        if (Owner.MoveController.IsLanded())
        {
            Owner.EffectController.PlayEffect("Jump");
        }

        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);

        Owner.MoveController.LimitToHighMark(unit.HighMark);
        Owner.MoveController.SetForce(unit.Force);

        // When the unit asks for it, lift carried over from the previous state is cleared.
        if (unit.ResetAddForceOnStart)
        {
            Owner.MoveController.SetAddForce(0);   
        }
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType());
        // A new run starts with no active hold, so the first control input starts the loop sound.
        _isHolding = false;

        CharacterSoundMapData sound = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        // _soundName is the loop played while holding; without a sound map nothing is played.
        if (sound != null)
        {
            _soundName = sound.GetSoundName(unit.SoundName);
            Owner.EffectController.PlayEffect(sound.GetSoundName("Jump"));
        }
    }

    protected override void OnInputControl(object param)
    {
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);

        Owner.MoveController.LimitToHighMark(unit.HighMark);
        Owner.MoveController.SetForce(unit.Force);
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType());
        // The lift is only raised here, never lowered, so a faster climb is kept.
        if (Owner.MoveController.CurrSpeed < unit.AddForce)
        {
            Owner.MoveController.SetAddForce(unit.AddForce);
        }

        if (!_isHolding)
        {
            _isHolding = true;
            Owner.EffectController.PlayEffect(_soundName);
        }
        _isInputControlSet = true;
    }

    protected override void OnInputControlHold(object param)
    {
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);

        Owner.MoveController.LimitToHighMark(unit.HighMark);
        Owner.MoveController.SetForce(unit.Force);
        // Unlike OnInputControl, held frames add no new lift; they only keep the cap and the
        // force.
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType());

        if (!_isHolding)
        {
            _isHolding = true;
            Owner.EffectController.PlayEffect(_soundName);
        }
        _isInputControlSet = true;
    }

    protected override void OnInputControlHoldEnd(object param)
    {
        // Gravity replaces the hold force, and the current speed is snapshotted so the fall
        // continues from the present motion.
        Owner.MoveController.SetForce(Owner.CharacterActionController.GetGravity(ControlIndex));
        Owner.MoveController.SetCurrentSpeed();
        Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType());
        _isHolding = false;
        Owner.EffectController.StopEffect(_soundName);
        _isInputControlSet = false;
    }

    protected override void OnEnd()
    {
        // The stop goes through the owner's effect controller, then the height cap is removed.
        Owner.EffectController.StopEffect(_soundName);
        Owner.MoveController.UnlimitHighMark();
        _isInputControlSet = false;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // A hold with no control input this frame ends here through the virtual hold-end handler,
        // which a subclass may replace.
        if (!_isInputControlSet && _isHolding)
        {
            OnInputControlHoldEnd(null);
        }
        _isInputControlSet = false;
    }
}
