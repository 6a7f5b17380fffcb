using UnityEngine;

/// <summary>
/// Plays the sound when a particle appears to be newly spawned. It is held back while the clip is
/// already playing, so overlapping spawns do not restart it.
/// </summary>
public class MeteorSound : MonoBehaviour
{
    public ParticleSystem meteorParticleSystem; // Sistema de partículas del meteorito
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>(); // Obtiene el AudioSource en el meteorito
        meteorParticleSystem.trigger.AddCollider(GetComponent<Collider>()); // Detecta colisiones
    }

    void Update()
    {
        // Verifica si las partículas están activas
        if (meteorParticleSystem != null && meteorParticleSystem.isPlaying)
        {
            int particleCount = meteorParticleSystem.particleCount;
            // A new array is allocated every frame, sized to the live particle count.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleCount];
            meteorParticleSystem.GetParticles(particles);

            // Si alguna partícula acaba de activarse, reproducir el sonido
            for (int i = 0; i < particleCount; i++)
            {
                // Remaining lifetime equals start lifetime only before the particle has aged, so
                // this catches particles in their first update.
                if (particles[i].remainingLifetime == particles[i].startLifetime && !audioSource.isPlaying)
                {
                    audioSource.Play();
                }
            }
        }
    }
}
