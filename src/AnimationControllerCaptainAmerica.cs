/*
 * Maps animation types to clip names as the base controller does, but while the owner is unarmed
 * it swaps five movement clips for their Attack2 variants. The armed flag is set back to true in
 * BoomerangAttackController.OnStop.
 */
using UnityEngine;

public class AnimationControllerCaptainAmerica : AnimationController2DToolkit
{
    //-----------------------------------------------------------//


    //-----------------------------------------------------------//
    public AnimationControllerCaptainAmerica()
    {
    }

    //-----------------------------------------------------------//
    protected override string GetAnimationName(string animationType)
    {
        CharacterAnimationMapData characterAnimationMapData = DataManager.GetCharacterAnimationMapData(animationType);

        string animationName = characterAnimationMapData.GetAnimationName(Owner.InfoController.CharacterType);

        // Example: an unarmed owner with base name Captain_Run gets Captain_RunAttack2. Any name
        // not in this list passes through unchanged.
        if (!Owner.InfoController.IsArmed)
        {
            if ("Captain_Run" == animationName) animationName = "Captain_RunAttack2";
            else if ("Captain_landMotion" == animationName) animationName = "Captain_landMotionAttack2";
            else if ("Captain_JumpUp" == animationName) animationName = "Captain_JumpAttack2Up";
            else if ("Captain_JumpDown" == animationName) animationName = "Captain_JumpAttack2Down";
            else if ("Captain_uniqueMotion" == animationName) animationName = "Captain_uniqueMotionAttack2";
        }

        return animationName;
    }

    //-----------------------------------------------------------//


}
