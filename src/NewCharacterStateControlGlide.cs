/// <summary>
/// Runs a glide in which each frame with a control input zeroes the force and re-applies the unit
/// AddForce, and OnRun applies that same lift together with the jump-up animation and the
/// SpecialJump sound. Control presses are ignored during an attack, and a tread or an attack that
/// starts sets _isGlideCanceled, which blocks hold frames until a new press clears it. OnUpdate
/// replaces the state with Run on landing. When a gliding frame had no control input, OnUpdate
/// calls the hold-end handler, which applies the unit Gravity, plays jump-down and stops the sound.
/// _isInputControlSet is cleared after each check, so the input must come again every frame.
/// </summary>
public class NewCharacterStateControlGlide : ANewCharacterStateControl
{
    private bool _isGliding;

    private bool _isGlideCanceled;

    private bool _isInputControlSet;

    public NewCharacterStateControlGlide(CharacterStateType characterStateType, CharacterControlType characterControlType, int controlIndex) : base(characterStateType, characterControlType, controlIndex)
    {
    }

    protected override void OnRun()
    {
        base.OnRun();
        if (Owner.MoveController.IsLanded())
        {
            Owner.EffectController.PlayEffect("Jump");
        }

        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        Owner.MoveController.SetAddForce(unit.AddForce);
        string jumpupAnimation = GetJumpupAnimationType();
        Owner.AnimationController.PlayAnimation(jumpupAnimation);
        _isGliding = false;
        _isGlideCanceled = false;

        CharacterSoundMapData data = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (data != null)
        {
            Owner.EffectController.PlayEffect(data.GetSoundName("SpecialJump"));
        }
    }

    protected override void OnEnd()
    {
        CharacterSoundMapData data = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (data != null)
        {
            Owner.EffectController.StopEffect(data.GetSoundName("SpecialJump"));
        }
    }

    protected override void OnUpdateAnimation()
    {
        string jumpupAnimation = GetJumpupAnimationType();
        Owner.AnimationController.PlayAnimation(jumpupAnimation);
    }

    protected override void OnInputControl(object param)
    {
        if (Owner.AttackController.IsAttacking)
        {
            return;
        }
        _isInputControlSet = true;
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        Owner.MoveController.SetForce(0);
        Owner.MoveController.SetAddForce(unit.AddForce);
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType());

        if (!_isGliding)
        {
            _isGliding = true;
            CharacterSoundMapData sound = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
            if (sound != null)
            {
                Owner.EffectController.PlayEffect(sound.GetSoundName("SpecialJump"));
            }
        }
        _isGlideCanceled = false;
    }

    protected override void OnInputControlHold(object param)
    {
        if (_isGlideCanceled)
        {
            return;
        }
        _isInputControlSet = true;
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        Owner.MoveController.SetForce(0);
        Owner.MoveController.SetAddForce(unit.AddForce);
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType());

        if (!_isGliding)
        {
            _isGliding = true;
            CharacterSoundMapData sound = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
            if (sound != null)
            {
                Owner.EffectController.PlayEffect(sound.GetSoundName("SpecialJump"));
            }
        }
    }

    protected override void OnInputControlHoldEnd(object param)
    {
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        Owner.MoveController.SetForce(unit.Gravity);
        Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType());
        _isGliding = false;
        _isInputControlSet = false;

        CharacterSoundMapData sound = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (sound != null)
        {
            Owner.EffectController.StopEffect(sound.GetSoundName("SpecialJump"));
        }
    }

    protected override void OnInputTread(object param)
    {
        base.OnInputTread(param);
        _isGlideCanceled = true;
    }

    protected override void OnInputAttack(object param)
    {
        base.OnInputAttack(param);
        if (Owner.AttackController.IsAttacking)
        {
            _isGlideCanceled = true;
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (Owner.MoveController.IsLanded())
        {
            ReplaceState(CharacterStateType.Run);
            return;
        }
        if (!_isInputControlSet && _isGliding)
        {
            OnInputControlHoldEnd(null);
        }
        _isInputControlSet = false;
    }
}
