/*
 * Rope swinging. Entry resets the character's RopeController, looks up the pendular action unit
 * for this control index and its settings for the current map level, and throws the rope. Holding
 * control throws again when no rope is out. Releasing it either cancels a rope still in flight or
 * lets go of a locked rope. While locked, each update turns the character around the rope anchor
 * and releases it past the angle limit. Landing switches to FlyFall.
 */
using UnityEngine;
using System;

public class NewCharacterStateControlPendular : ANewCharacterStateControl
{
    /// <summary>
    /// Swing speed in degrees per second. Each throw resets it to the initial speed, and it grows
    /// by rotate_addSpeed per second while the rope is locked.
    /// </summary>
    float rotate_curSpeed = 0.0f;
    Vector3 move_curSpeed = Vector3.zero;
    Vector3 chaseCameraSpeedBackup = Vector3.zero;

    RopeController ropeController;
    CharacterActionUnitControllerPendular unitControll;
    CharacterActionUnitControllerPendular.Property ucCurrentProperty;

    /// <summary>
    /// A throw counter kept apart from the base ControlIndex used for lookups. It is never reset,
    /// so its parity alternates the two rising animations.
    /// </summary>
    int	controlIndex	= 0;

    public NewCharacterStateControlPendular(CharacterStateType characterStateType, CharacterControlType characterControlType, Int32 controlIndex)
        : base(characterStateType, characterControlType, controlIndex)
    {

    }
    protected override void OnRun()
    {
        base.OnRun();

        if (Owner.MoveController.IsLanded())
            Owner.EffectController.PlayEffect("Jump");

        initRopeController();
        initUnitControllerProperty();

        // Without settings for this map level, nothing is thrown and the locked-rope update does
        // nothing.
        if (ucCurrentProperty == null)
            return;

        controlHoldEnable = true;
        // Starting from 0, this makes 1 and picks jumpup3, and a successful throw then makes 2 and
        // picks jumpup2.
        ++controlIndex;
        string type = GetPendularAnimationType();

        rotate_curSpeed = ucCurrentProperty.rotate_InitSpeed;
        Owner.AnimationController.PlayAnimation(type, false, false);

        ThrowRope();
    }

    protected string GetPendularAnimationType()
    {
        string type=null;

        switch (controlIndex % 2)
        {
            case 0:	type = "jumpup2"; 	break;
            case 1: type = "jumpup3";	break;
        }

        return type;
    }

    protected override void OnEnd()
    {
        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.StopEffect(characterSoundMapData.GetSoundName("SpecialJump"));

        // Resetting the rope and stopping the pendulum here leave no rope attached after the state
        // ends.
        initRopeController();
        stopPendularMoveControler();
    }



    protected override void OnInputControl(object param)
    {
    }

    /// <summary>
    /// Cleared by a successful throw and set again on release, so one hold gives at most one throw.
    /// </summary>
    bool	controlHoldEnable	= true;
    protected override void OnInputControlHold(object param)
    {
        if (controlHoldEnable == false)
            return;

        // Only a new throw is made. A rope that is flying or locked is left alone.
        if (ropeController.CurrentState != RopeController.RopeState.None)
            return;

        ThrowRope();
    }

    void ThrowRope()
    {
        // No rope is thrown at or above the unit's high mark.
        if( Owner.transform.position.y >= unitControll.HighMark )
            return;

        if (!ropeController.Throw())
            return;

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("SpecialJump"));

        rotate_curSpeed = ucCurrentProperty.rotate_InitSpeed;

        controlHoldEnable = false;

        ++controlIndex;
        Owner.AnimationController.PlayAnimation(GetPendularAnimationType(), false, false);

        // Below the tap height the rope locks at once instead of flying, and the ground-tap
        // release animation plays.
        if (unitControll.TapHeight > Owner.transform.position.y)
        {
            ropeController.directLockedRope();
            Owner.AnimationController.PlayAnimationByName(unitControll.AnimationNameGroundTapRelease, false, false);
        }
    }

    protected override void OnInputControlHoldEnd(object param)
    {
        controlHoldEnable = true;

        // Releasing while the rope is still flying cancels the swing, and the settings are looked
        // up again for the next throw.
        if (ropeController.CurrentState == RopeController.RopeState.Fly)
        {
            stopPendularMoveControler();
            setSwingCancel();
            initUnitControllerProperty();
        }
        else if (ropeController.CurrentState == RopeController.RopeState.Locked)
        {
            // For a locked rope, an angle past TapCheckAngle gives a tap release and any other
            // angle a swing release. Each release uses its own upward force.
            if (isTapAngle())
                setTapRelease();
            else
                setSwingRelease();

            stopPendularMoveControler();
            initUnitControllerProperty();
        }
    }

    protected override void OnInputBeAttacked(object param)
    {
        stopPendularMoveControler();
        base.OnInputBeAttacked(param);
    }

    protected override void OnInputTread(object param)
    {
        base.OnInputTread(param);
    }

    protected override void OnInputWall(object param)
    {
        // A wall only drops the rope. The state stays the same.
        stopPendularMoveControler();
    }

    void OnRopeLockedDelegate()
    {
        // Registered in initRopeController and called when the rope locks.
        Owner.AnimationController.PlayAnimationByName(unitControll.AnimationNameHold, false, false);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // Landing is checked first, so touching ground ends the swing even without settings.
        if (Owner.MoveController.IsLanded())
        {
            stopPendularMoveControler();
            ReplaceState(CharacterStateType.FlyFall);
            return;
        }

        if (ucCurrentProperty == null)
            return;

        if (ropeController.CurrentState == RopeController.RopeState.Locked)
        {
            // Speed grows linearly. An initial speed of 90 and an add speed of 30 give 150 degrees
            // per second after two seconds locked.
            rotate_curSpeed += ucCurrentProperty.rotate_addSpeed * Time.deltaTime;

            Vector3 ropeToCharacter = Owner.transform.position - ropeController.RopeObject.transform.position;

            // Turns the anchor-to-character vector about z by this frame's angle. The difference
            // between the two vectors moves the character along the arc at a fixed rope length.
            Quaternion quat = Quaternion.Euler(0, 0, rotate_curSpeed * Time.deltaTime);
            Vector3	localToCharacter = quat * ropeToCharacter;

            Vector3 move = localToCharacter - ropeToCharacter;
            // A small extra drop of frame time squared is added, for example 0.0004 at a frame
            // time of 0.02.
            move -= Vector3.up * Time.deltaTime * Time.deltaTime;

            Owner.MoveController.AdditionalMove(move);

            checkLimiteRot();
        }
    }

    void initRopeController()
    {
        // Called on entry and exit, so the rope is reset both times. A missing component is only
        // logged.
        ropeController = Owner.GetComponent<RopeController>();
        if (null != ropeController)
        {
            ropeController.Reset();
            ropeController.SetRopeLockedDelegate(OnRopeLockedDelegate);
        }
        else
            Debug.LogError(string.Format("[NewCharacterStateControlPendular] OnRun() : RopeController is null \n" ));
    }

    void initUnitControllerProperty()
    {
        unitControll = Owner.CharacterActionController.GetCharacterActionUnitController(ControlIndex) as CharacterActionUnitControllerPendular;
        if (null == unitControll)
        {
            Debug.LogError(string.Format("[NewCharacterStateControlPendular] OnRun() : ControlIndex{0} is null \n", ControlIndex));
            return;
        }

        // The settings follow the map level at the left edge of the screen and are refreshed after
        // each release.
        int mapLevel = Play.Instance.MapGenerator.GetMapLevelAtLeftOfScreen();
        ucCurrentProperty = unitControll.FindProperty(mapLevel);

        if (ucCurrentProperty == null)
            Debug.Log(string.Format("[NewCharacterStateControlPendular] setUnitControllerProperty level {0} data is null", mapLevel));
    }

    void setSwingRelease()
    {
        if (ucCurrentProperty == null)
            return;

        Owner.AnimationController.PlayAnimationByName(unitControll.AnimationNameSwingRelease, false, false);

        // Swing and tap releases differ only in animation and upward force. Both restore the
        // unit's gravity and stop the special jump sound.
        Owner.MoveController.SetAddForce(unitControll.SwingReleaseAddForce);
        Owner.MoveController.SetForce(unitControll.Gravity);

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.StopEffect(characterSoundMapData.GetSoundName("SpecialJump"));
    }

    void setTapRelease()
    {
        if (ucCurrentProperty == null)
            return;

        Owner.AnimationController.PlayAnimationByName(unitControll.AnimationNameTapRelease, false, false);

        Owner.MoveController.SetAddForce(unitControll.TapReleaseAddForce);
        Owner.MoveController.SetForce(unitControll.Gravity);

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.StopEffect(characterSoundMapData.GetSoundName("SpecialJump"));
    }

    void	setSwingCancel()
    {
        if (ucCurrentProperty == null)
            return;

        // A cancel resets the swing speed and falls under gravity with no upward force.
        rotate_curSpeed = ucCurrentProperty.rotate_InitSpeed;

        Owner.MoveController.SetForce(unitControll.Gravity);
        Owner.AnimationController.PlayAnimation(GetJumpdownAnimationType(), false, false);

        CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
        if (characterSoundMapData != null)
            Owner.EffectController.StopEffect(characterSoundMapData.GetSoundName("SpecialJump"));
    }

    public void ReduceRope(float length)
    {
        // Moves the character toward the anchor by the given length along the rope line.
        Vector3 normal = ropeController.RopeObject.transform.position - Owner.transform.position;
        normal.Normalize();

        Owner.MoveController.AdditionalMove(normal * length);
    }

    public void ExtendRope(float length)
    {
        // Moves the character away from the anchor by the given length along the rope line.
        Vector3 normal = Owner.transform.position - ropeController.RopeObject.transform.position;
        normal.Normalize();
        Owner.MoveController.AdditionalMove(normal * length);
    }

    void stopPendularMoveControler()
    {
        PendularMoveController pendularMoveControllter = Owner.MoveController as PendularMoveController;
        // The pendulum is stopped only for a PendularMoveController. Removal of the rope is
        // scheduled after 0.1 seconds either way.
        if (null != pendularMoveControllter)
            pendularMoveControllter.StopPendular();

        ropeController.DestoryByTime(0.1f);
    }

    void checkLimiteRot()
    {
        if (ucCurrentProperty == null)
            return;

        Vector3 ropeToCharacter = Owner.transform.position - ropeController.RopeObject.transform.position;
        float arcReal = ArcCalc(Vector3.up, ropeToCharacter);

        // Releases when the angle falls below rotate_Limit. With a limit of 120, a character
        // hanging straight down is at 180, and swinging up to the right it is released at 110.
        bool isOver = (ucCurrentProperty.rotate_Limit > arcReal);

        if (isOver == true)
        {
            stopPendularMoveControler();

            setSwingRelease();
        }
    }

    bool isTapAngle()
    {
        if (ucCurrentProperty == null)
            return false;


        Vector3 ropeToCharacter = Owner.transform.position - ropeController.RopeObject.transform.position;
        float arcReal = ArcCalc(Vector3.up, ropeToCharacter);

        // With TapCheckAngle 160, an angle of 170 gives a tap release and 150 gives a swing
        // release.
        bool isOver = (unitControll.TapCheckAngle < arcReal);

        return isOver;
    }

    // vec1을 vec2로 회전시킬 각도를 구함.
    public float ArcCalc(Vector3 one, Vector3 two)
    {
        one.Normalize();
        two.Normalize();
        float d = Vector3.Dot(one, two);
        
        float rad = Mathf.Acos(d);
        float deg = rad * 180.0f / 3.1415927f; 

        // With one pointing up, a vector pointing right gives 90, one pointing down gives 180, and
        // one pointing left gives 360 − 90 = 270.
        if (one.x > two.x)
            deg = 360.0f - deg;
        
        return deg;
    }
}
