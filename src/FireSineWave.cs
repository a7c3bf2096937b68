using UnityEngine;

/// <summary>
/// Keeps seven particles alive for ever and sways each sideways on its own sine wave.
/// </summary>
public class FireSineWave : MonoBehaviour {
    private float[] m_FireMoveSpeeds = new float[7];
    private float[] m_FireMoveDistances = new float[7];

    // Use this for initialization
    void Start()
    {
        // The particle count must not exceed 7, the length of both arrays, or indexing them fails.
        particleEmitter.Emit(7);
        for (int i = 0; i < particleEmitter.particles.Length; i++)
        {
            // At 6 to 8.5 radians per second a sway period lasts about 0.74 to 1.05 s. The swing
            // reaches 1 to 1.8 units per second.
            m_FireMoveSpeeds.SetValue(Random.Range(6f, 8.5f), i);
            m_FireMoveDistances.SetValue(Random.Range(1f, 1.8f), i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (particleEmitter != null)
        {
            Particle[] particles = particleEmitter.particles;

            for(int i = 0; i < particles.Length; i++)
            {
                // reset particle lifetimes to keep them from dying
                particles[i].energy = particles[i].startEnergy;

                // figure out what the x velocity should be from
                // a little wiggle of fire (based on a sine function)
                float newXVelocity = Mathf.Sin(Time.time * m_FireMoveSpeeds[i]) *
                        m_FireMoveDistances[i];

                // build a fancy new velocity for this particle
                Vector3 newVelocity = Vector3.zero;
                newVelocity.x = newXVelocity;
                // Even-indexed particles are mirrored, so neighbours sway in opposite directions.
                if ((i % 2) == 0)
                {
                    newVelocity = newVelocity * -1f;
                }

                // set the velocity of the final particle
                particles[i].velocity = newVelocity;
            }

            // copy our updated particle velocities back to the system
            particleEmitter.particles = particles;
        }
    }
}
