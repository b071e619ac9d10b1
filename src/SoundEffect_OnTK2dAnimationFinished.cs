using UnityEngine;

/// <summary>
/// Plays a sound each time the target sprite finishes a clip.
/// </summary>
public class SoundEffect_OnTK2dAnimationFinished : AEffect
{
    [SerializeField]
    private string _SoundName;

    [SerializeField]
    private tk2dAnimatedSprite _TargetSprite;

    override protected void OnMyEnable()
    {
        if (null != _TargetSprite)
        {
            // Adds to the delegate with +=, so each Enable subscribes once more and disabling
            // never unsubscribes; repeated enables play the sound several times.
            _TargetSprite.animationCompleteDelegate += OnAnimationComplete;
        }
    }

    override protected void OnMyRun()
    {
    }

    override protected void OnMyStop()
    {
    }

    override protected void OnMyDisable()
    {
    }

    void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        if (string.IsNullOrEmpty(_SoundName) == false)
        {
            AudioController.Play(_SoundName);
        }
    }
}
