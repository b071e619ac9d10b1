using UnityEngine;

public class ParticleTest : MonoBehaviour {
    [SerializeField] private ParticleEmitter _particleEmitter = null;
    
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The particles property hands back an array, so edits take effect only when it is
        // assigned back below.
        Particle[] particles = _particleEmitter.particles;
        for (int i = 0; i < particles.Length; i++) {
            // Every live particle's size follows the emitter's z scale, reapplied each frame.
            particles[i].size = _particleEmitter.transform.localScale.z;
        }
        _particleEmitter.particles = particles;
    }
}
