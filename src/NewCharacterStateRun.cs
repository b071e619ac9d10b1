/// <summary>
/// Ground running. Entry restores normal gravity, plays the landing animation, sound and effect,
/// and caches the run sound name. Each update compares the landed flag with whether the run effects
/// are on. It starts the run effect and sound on touching ground and stops them in the air. Ending
/// the state stops both.
/// </summary>
public class NewCharacterStateRun : ANewCharacterState
{
    public NewCharacterStateRun()
        : base(CharacterStateType.Run)
    {
        
    }

    string _soundName;

    bool _runStarted;

    bool _isLanded;

    protected override void OnRun()
    {
        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            _soundName = characterSoundMapData.GetSoundName("Run");
        else
            _soundName = string.Empty;

        _runStarted = false;

        Owner.MoveController.SetForce(Owner.DataController.Gravity);
        Owner.AnimationController.PlayAnimation("land", true, false);

        if (characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("Land"));
        Owner.EffectController.PlayEffect("Land");
        // Starts false, so the first update decides whether the run effects start.
        _isLanded = false;
    }

    protected override void OnUpdate()
    {
        _isLanded = Owner.MoveController.IsLanded();

        // Effects change only when the landed flag changes, so they are not restarted on every
        // update.
        if (_runStarted && _isLanded == false)
        {
            Owner.EffectController.StopEffect("Run");
            Owner.EffectController.StopEffect(_soundName);
            _runStarted = false;
        }
        else if (_runStarted == false && _isLanded == true)
        {
            Owner.EffectController.PlayEffect("Run");
            Owner.EffectController.PlayEffect(_soundName);
            _runStarted = true;
        }
    }

    protected override void OnUpdateAnimation()
    {
        // Animation updates ask for the run loop, separate from the landing animation played on
        // entry.
        Owner.AnimationController.PlayAnimation("run", false, false);
    }

    protected override void OnEnd()
    {
        Owner.EffectController.StopEffect(_soundName);
        Owner.EffectController.StopEffect("Run");
    }

    protected override void OnInputTread(object param)
    {
        // A tread is handled only in the air. The live check also covers the time before the first
        // update sets the cached flag.
        if (_isLanded || Owner.MoveController.IsLanded())
            return;
        base.OnInputTread(param);
    }

    protected override void OnInputAttack(object param)
    {
        // An attack input starts a running attack with a null argument.
        Owner.AttackController.RunAttack(null);
    }
}
