// Stand-in for Unity's legacy particle components and ParticleSystem: hold settings; emit nothing.
namespace UnityEngine
{
    public struct Particle
    {
        public float size;
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public float minSize { get; set; }
        public float maxSize { get; set; }
        public float emitterVelocityScale { get; set; }
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
        public Particle[] particles { get; set; } = new Particle[0];
    }

    public class ParticleAnimator : Component
    {
        public Vector3 rndForce { get; set; }
        public Vector3 force { get; set; }
    }

    public class ParticleRenderer : Renderer
    {
        public float maxParticleSize { get; set; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play and Stop do nothing in this stub, unlike Unity, where they start and stop the
        /// system's emission.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }
}
