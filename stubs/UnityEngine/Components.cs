// Stand-in for the Unity engine: audio, camera, animator, canvas and particle components, with no output of their own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays nothing aloud; it keeps track of whether its clip is playing.
    /// </summary>
    public class AudioSource : Component
    {
        float played;
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            played = 0f;
            isPlaying = clip != null;
        }

        public void Stop() => isPlaying = false;

        internal void Advance(float seconds)
        {
            // Time played ignores pitch here, unlike Unity, where pitch changes the playback speed
            // and so when a clip ends.
            played += seconds;
            if (!loop && clip != null && played >= clip.length)
            {
                isPlaying = false;
            }
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.Live().OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new();

        /// <summary>
        /// Any name is stored here, unlike Unity, whose Animator keeps only parameters defined in
        /// its controller and warns on others.
        /// </summary>
        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out var value) && value;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Canvas : Component
    {
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// Emits particles only when told to; each one lives startLifetime seconds of scaled time.
    /// </summary>
    public class ParticleSystem : Component
    {
        readonly List<Particle> particles = new();
        public float startLifetime = 5f;

        public bool isPlaying { get; private set; }

        public int particleCount => particles.Count;

        public TriggerModule trigger => new TriggerModule();

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                particles.Add(new Particle { startLifetime = startLifetime, remainingLifetime = startLifetime });
            }
        }

        public int GetParticles(Particle[] into)
        {
            int count = Math.Min(into.Length, particles.Count);
            particles.CopyTo(0, into, 0, count);
            return count;
        }

        internal void Age(float seconds)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i] = new Particle { startLifetime = particles[i].startLifetime, remainingLifetime = particles[i].remainingLifetime - seconds };
            }
            particles.RemoveAll(p => p.remainingLifetime <= 0f);
        }

        public struct Particle
        {
            public float startLifetime;
            public float remainingLifetime;
        }

        /// <summary>
        /// Particle collisions are not simulated, so the colliders are not kept.
        /// </summary>
        public struct TriggerModule
        {
            public void AddCollider(Component collider)
            {
            }
        }
    }
}
