/*
 * Drives a held jump for one character kind. It keeps the base hold cycle, in which each frame
 * with a control input sets IsInputControlSet and the base OnUpdate ends the hold when a frame has
 * none. On top of that it adds a tread bounce: OnInputTread gives a fixed 30-unit lift, and
 * OnUpdate ends that bounce after 30% of TreadJumpDuration and restores gravity. Ground and air
 * attacks are split by landing state. The isDownAnimation flag is raised when a hold ends and
 * cleared when a later hold replays the jump-up animation.
 */
using UnityEngine;

public class CharacterStateControlHold1Falcon : NewCharacterStateControlHold
{
    public CharacterStateControlHold1Falcon() : base(global::CharacterStateType.Hold1, global::CharacterControlType.hold, 0)
    {
    }

    /// <summary>
    /// True while a tread bounce is in progress; set by OnInputTread and cleared by OnUpdate once
    /// threadTimer runs out.
    /// </summary>
    private bool isThread;

    /// <summary>
    /// Seconds elapsed in the current tread bounce, compared against 30% of TreadJumpDuration.
    /// </summary>
    private float threadTimer;

    /// <summary>
    /// The sound map's "Jump" sound, or empty when there is no map; it is used as the hold effect
    /// in place of the base loop sound.
    /// </summary>
    private string myJumpSoundName;

    /// <summary>
    /// Set when a hold ends so that the next hold frame in the air switches back to the jump-up
    /// animation only once.
    /// </summary>
    private bool isDownAnimation;

    protected override void OnRun()
    {
        // Drops any bounce left over from an earlier run of this state.
        isThread = false;
        if (!isThread)
        {
            base.OnRun();
            CharacterSoundMapData hold1 = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
            if (hold1 != null)
            {
                myJumpSoundName = hold1.GetSoundName("Jump");
            }
            else
            {
                myJumpSoundName = string.Empty;
            }

            CharacterActionUnitControllerNormal hold11 = (CharacterActionUnitControllerNormal) Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
            // Replaces the unit Force that base.OnRun applied with plain gravity, so the character
            // falls until a control input arrives.
            Owner.MoveController.LimitToHighMark(hold11.HighMark);
            Owner.MoveController.SetForce(Owner.DataController.Gravity);
        }
    }

    protected override void OnInputAttack(object param)
    {
        Debug.Log("bool Check : " + Owner.MoveController.IsLanded() + ", " + Owner.MoveController.IslandAttackRange());
        // On the ground, or close enough to it by IslandAttackRange, this uses the ground attack;
        // otherwise it uses the jump attack.
        if (Owner.MoveController.IsLanded() || Owner.MoveController.IslandAttackRange())
        {
            Owner.AttackController.RunAttack(null);
            return;
        }
        Debug.Log("RunJumpAttack");
        Owner.AttackController.RunJumpAttack(null);
    }

    protected override void OnInputTread(object param)
    {
        // Restarting the timer and raising the flag makes OnUpdate play Falcon_Jump and end the
        // bounce after 30% of TreadJumpDuration.
        threadTimer = 0;
        isThread = true;
        // The bounce target is 30 units above the last position. Example: y 10 and duration 0.5
        // give force -2*30/0.25 = -240 and initial lift 120.
        float desHighMark = Owner.MoveController.LastPos.y + 30;
        float desDuration = Owner.DataController.TreadJumpDuration;
        float newFoece = -2 * (desHighMark - Owner.MoveController.LastPos.y) / (desDuration * desDuration);
        float newAddFoece = -1 * newFoece * desDuration;
        // The current speed is snapshotted and the current force zeroed before the bounce force
        // and lift are set, so earlier motion does not add to them.
        Owner.MoveController.SetCurrentSpeed();
        Owner.MoveController.SetCurrentForce(0);
        Owner.MoveController.SetForce(newFoece);
        Owner.MoveController.SetAddForce(newAddFoece);
        // Stays true until OnUpdate ends the bounce.
        Owner.MoveController.IsCheckTread = true;
        Debug.Log("OnInputTread");
    }

    private void ReStartController()
    {
        Owner.InputController.Enable();
    }

    protected override void OnInputControl(object param)
    {
        // Works like the base handler, but it plays myJumpSoundName and plays no jump-up
        // animation.
        CharacterActionUnitControllerNormal hold1 = (CharacterActionUnitControllerNormal) Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        Owner.MoveController.LimitToHighMark(hold1.HighMark);
        Owner.MoveController.SetForce(hold1.Force);
        // The lift is only ever raised, so repeated presses never slow a faster climb.
        if (Owner.MoveController.CurrSpeed < hold1.AddForce)
        {
            Owner.MoveController.SetAddForce(hold1.AddForce);
        }

        // The jump sound starts once per hold, not on every press.
        if (!IsHolding)
        {
            IsHolding = true;
            Owner.EffectController.PlayEffect(myJumpSoundName, null);
        }

        IsInputControlSet = true;
    }

    protected override void OnInputControlHold(object param)
    {
        // Re-applies the cap and the unit force, but no lift, on every held frame.
        CharacterActionUnitControllerNormal hold1 = (CharacterActionUnitControllerNormal) Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
        Owner.MoveController.LimitToHighMark(hold1.HighMark);
        Owner.MoveController.SetForce(hold1.Force);
        // Attack animations are never interrupted; otherwise the character shows run on the
        // ground, or switches once from jump-down back to jump-up in the air.
        if (!Owner.AnimationController.IsPlayingName("Falcon_Attack1") && !Owner.AnimationController.IsPlayingName("Falcon_Attack2") && !Owner.AnimationController.IsPlayingName("Falcon_Attack3"))
        {
            if (Owner.MoveController.IsLanded() || Owner.MoveController.IslandAttackRange())
                Owner.AnimationController.PlayAnimation("run", false, false);
            else if (isDownAnimation)
            {
                Owner.AnimationController.PlayAnimation(GetJumpupAnimationType(), isStopAndPlay: false);
                isDownAnimation = false;
            }
        }
        if (!IsHolding)
        {
            IsHolding = true;
            Owner.EffectController.PlayEffect(myJumpSoundName, null);
        }
        IsInputControlSet = true;
    }

    protected override void OnInputControlHoldEnd(object param)
    {
        // Switches to the action controller's gravity and snapshots speed so the fall starts from
        // the current motion.
        Owner.MoveController.SetForce(Owner.CharacterActionController.GetGravity(ControlIndex));
        Owner.MoveController.SetCurrentSpeed();
        // Tells the next air hold frame to switch back to the jump-up animation.
        isDownAnimation = true;
        Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType(), isStopAndPlay: false);
        IsHolding = false;
        IsInputControlSet = false;
        // The jump sound is not stopped here; OnUpdateAnimation stops it while HoldEnd is the
        // current input.
        CharacterSoundMapData hold1 = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (hold1 != null)
        {
            Owner.EffectController.PlayEffect(hold1.GetSoundName("Run"), null);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // During a bounce, Falcon_Jump is replayed every frame.
        if (isThread)
        {
            Debug.Log("OnUpdateAnimation OnUpdate******");
            Owner.AnimationController.PlayAnimationByName("Falcon_Jump", false, false);
            threadTimer += Time.deltaTime;
            // Example: with a TreadJumpDuration of 0.5 the bounce ends after 0.15 s, well before
            // the computed peak.
            if (threadTimer > Owner.DataController.TreadJumpDuration * 0.3f)
            {
                threadTimer = 0;
                isThread = false;
                // Ends the bounce: clears the tread check, snapshots speed, re-applies the height
                // cap and returns to gravity.
                Owner.MoveController.IsCheckTread = false;
                Owner.MoveController.SetCurrentSpeed();
                CharacterActionUnitControllerNormal hold1 = (CharacterActionUnitControllerNormal) Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex);
                Owner.MoveController.LimitToHighMark(hold1.HighMark);
                Owner.MoveController.SetForce(Owner.DataController.Gravity);
                // Resumes the animation that matches the last hold phase.
                if (isDownAnimation)
                {
                    Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType(), isStopAndPlay: false);
                }
                else
                {
                    Owner.AnimationController.PlayAnimation(GetJumpupAnimationType(), isStopAndPlay: false);
                }
            }
        }
    }

    protected override void OnUpdateAnimation()
    {
        if (CurrentInputType == StateInputType.Attack)
        {
            // The jump-down animation plays only while the character is below HighMark.
            if (Owner.MoveController.HighMark > Owner.MoveController.CharacterController.transform.position.y)
            {
                Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType(), isStopAndPlay: false);
            }
        }
        if (CurrentInputType == StateInputType.ControlHoldEnd)
        {
            // After a hold ends and below HighMark, this plays jump-down and stops the jump sound
            // that OnInputControl started.
            if (Owner.MoveController.HighMark > Owner.MoveController.CharacterController.transform.position.y)
            {
                Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType(), isStopAndPlay: false);
                Owner.EffectController.StopEffect(myJumpSoundName);
            }
        }
    }
}
