/// <summary>
/// Runs a fixed-height jump. OnRun plays the Jump effect for index 0 or DoubleJump for index 1, and
/// the sound map's Jump or SpecialJump sound for indexes above 0. Jump then turns the unit's
/// HighMark H and Time T into a force of -2H/T² and a lift of 2H/T; for example, H 4 and T 0.5 give
/// a force of -32 and a lift of 16, reaching the peak after T. A control press moves on to
/// NextControl. A fall input switches to gravity and marks the jump as falling; while falling, hits
/// are ignored if the unit is IsInvincibleJumpDown.
/// </summary>
public class NewCharacterStateControlNormal : ANewCharacterStateControl
{
    private bool isJumpDown;

    public NewCharacterStateControlNormal(CharacterStateType characterStateType, CharacterControlType characterControlType, int controlIndex) : base(characterStateType, characterControlType, controlIndex)
    {
    }

    protected override void OnInputControl(object param)
    {
        NextControl();
    }

    protected override void OnInputFall(object param)
    {
        isJumpDown = true;
        Owner.MoveController.SetForce(Owner.CharacterActionController.GetGravity(ControlIndex));
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        if (unit.PlayJumpDownAnimation)
        {
            Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType());
        }
    }

    protected override void OnRun()
    {
        base.OnRun();
        switch (ControlIndex)
        {
            case 0:
                Owner.EffectController.PlayEffect("Jump");
                break;
            case 1:
                Owner.EffectController.PlayEffect("DoubleJump");
                break;
        }
        isJumpDown = false;

        CharacterSoundMapData sound = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (ControlIndex==0)
        {
            if (sound != null)
            {
                Owner.EffectController.PlayEffect(sound.GetSoundName("Jump"));
            }
        }
        else if (0 < ControlIndex)
        {
            if (sound != null)
            {
                Owner.EffectController.PlayEffect(sound.GetSoundName("SpecialJump"));
            }
        }

        Jump();
        Owner.AnimationController.PlayAnimation(GetJumpupAnimationType(), true);
    }

    private void Jump()
    {
        CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        float newFoece = -2 * unit.HighMark / (unit.Time * unit.Time);
        float newAddFoece = -1 * newFoece * unit.Time;
        Owner.MoveController.SetForce(newFoece);
        Owner.MoveController.SetAddForce(newAddFoece);
    }

    protected override void OnInputBeAttacked(object param)
    {
        if (isJumpDown)
        {
            CharacterActionUnitControllerNormal unit = (CharacterActionUnitControllerNormal)Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
            if (!unit.IsInvincibleJumpDown)
            {
                base.OnInputBeAttacked(param);
            }
        }
        else
        {
            base.OnInputBeAttacked(param);
        }
    }
}
