/*
 * On Stop, turns off emission on each non-null emitter, then calls Disable after
 * _disableTimeAfterStop seconds, which destroys the GameObject.
 */
using UnityEngine;

public class ParticleGameObjectEffect : GameObjectEffect
{
    [SerializeField]
    private ParticleEmitter[] _emitters;
    [SerializeField]
    private float _disableTimeAfterStop;

    override protected void OnMyStop()
    {
        foreach (ParticleEmitter emitter in _emitters)
        {
            if (null != emitter)
                emitter.emit = false;
        }

        Invoke("Disable", _disableTimeAfterStop);
    }
}
