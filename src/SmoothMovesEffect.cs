/*
 * Plays a BoneAnimation once and then disables itself. Run plays the animation and schedules
 * OnCompleteAnimation after the length of clip 0, and a trigger event tagged End disables it
 * early. Disable stops the animation, hides it and cancels any pending invokes.
 */
using UnityEngine;
using SmoothMoves;

public class SmoothMovesEffect : AEffect
{
    [SerializeField]
    private BoneAnimation _boneAnimation;

    override protected void OnMyEnable()
    {
        _boneAnimation.enabled = true;
        _boneAnimation.renderer.enabled = true;
    }

    override protected void OnMyRun()
    {
        _boneAnimation.Play();
        Invoke("OnCompleteAnimation", _boneAnimation[0].length);
    }

    override protected void OnMyStop()
    {
        Disable();
    }

    override protected void OnMyDisable()
    {
        _boneAnimation.Stop();
        _boneAnimation.renderer.enabled = false;
        _boneAnimation.enabled = false;

        // Cancelling all invokes keeps the scheduled completion from calling Disable a second
        // time.
        CancelInvoke();

    }

    void OnCompleteAnimation()
    {
        Disable();
    }

    void OnUserTriggerEvent(UserTriggerEvent triggerEvent)
    {
        if ("End" == triggerEvent.tag)
            Disable();
    }
}
