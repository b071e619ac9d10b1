/*
 * Multiplies particle sizes, velocities and forces by this object's local z scale, once, in Awake.
 */
using UnityEngine;

public class LegacyParticleScaler : MonoBehaviour
{
    [SerializeField]
    ParticleEmitter[] _particleEmitters;

    void Awake()
    {
        foreach (ParticleEmitter emitter in _particleEmitters)
        {
            // For example, a z scale of 2 turns a minSize of 0.5 into 1. The multiplication
            // compounds if it is run again.
            ScaleParticle(emitter, transform.localScale.z);
        }
    }

    void ScaleParticle(ParticleEmitter emitter, float scale)
    {
        // A null entry in _particleEmitters is skipped, along with its animator and renderer.
        if (emitter != null)
        {
            emitter.minSize *= scale;
            emitter.maxSize *= scale;

            emitter.emitterVelocityScale *= scale;
            emitter.worldVelocity *= scale;
            emitter.localVelocity *= scale;
            emitter.rndVelocity *= scale;
        }
        else
        {
            return;
        }

        // The animator and renderer are looked up on the emitter's own GameObject and scaled only
        // when present.
        ParticleAnimator animator = emitter.GetComponent<ParticleAnimator>();
        if (animator != null)
        {
            animator.rndForce *= scale;
            animator.force *= scale;
        }

        ParticleRenderer renderer = emitter.GetComponent<ParticleRenderer>();
        if (renderer != null)
        {
            renderer.maxParticleSize *= scale;
        }
    }
}
