/*
 * Plays the _SoundName sound through AudioController on each Enable, skipping null or empty names.
 * Run, Stop and Disable do nothing.
 */
using UnityEngine;

public class SoundEffect_OMyEnable : AEffect
{
    [SerializeField]
    private string _SoundName;


    override protected void OnMyEnable()
    {
        if (string.IsNullOrEmpty(_SoundName) == false)
        {
            AudioController.Play(_SoundName);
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
}
