// Stand-in for the Unity engine: time, input, logging, quitting, prefs, and the host's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// The frame's length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        A,
        D,
        E,
        Space,
        Escape,
        LeftArrow,
        RightArrow,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), now = new(), before = new();

        public static bool GetKey(KeyCode key) => now.Contains(key);

        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);

        /// <summary>
        /// The horizontal axis: -1, 0 or 1 from LeftArrow/A and RightArrow/D.
        /// </summary>
        public static float GetAxisRaw(string axisName) =>
            (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>
        /// There is no renderer, so nothing is drawn.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host stops on it.
        /// </summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The host's part, which Unity itself does not have: it runs frames, holds keys and starts clean.
    /// </summary>
    public static class Host
    {
        const float FixedStep = 0.02f;
        internal static readonly List<Object> destroyQueue = new();
        static readonly List<Routine> routines = new();
        static float time, fixedTime;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
            public int frame;
        }

        /// <summary>
        /// These keys, and no others, are held during the next frames.
        /// </summary>
        public static void Hold(params KeyCode[] keys) => Input.held = new HashSet<KeyCode>(keys);

        /// <summary>
        /// Every object gone, timeScale 1, prefs and held keys cleared.
        /// </summary>
        public static void Reset()
        {
            GameObject.all.ForEach(o => o.destroyed = true);
            GameObject.all.Clear();
            destroyQueue.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            PlayerPrefs.values.Clear();
            Input.held = new();
            Input.now = new();
            Time.timeScale = 1f;
            time = fixedTime = 0f;
            SceneManager.Reset();
        }

        /// <summary>
        /// Runs one frame of the given length, in Unity's order.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Input.before = Input.now;
            Input.now = new HashSet<KeyCode>(Input.held);
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;

            var fresh = GameObject.Live().OfType<MonoBehaviour>().Where(b => !b.started).ToArray();
            foreach (var script in fresh)
            {
                script.Send("Awake");
            }
            foreach (var script in fresh)
            {
                script.started = true;
                script.Send("Start");
            }

            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep; fixedTime -= FixedStep)
            {
                Send("FixedUpdate");
                Physics2D.Step(FixedStep);
            }
            Send("Update");

            foreach (var routine in routines.ToArray().Where(r => r.frame != frame && time >= r.wakeAt))
            {
                Step(routine);
            }

            foreach (var particles in GameObject.Live().OfType<ParticleSystem>())
            {
                particles.Age(Time.deltaTime);
            }
            foreach (var source in GameObject.Live().OfType<AudioSource>())
            {
                source.Advance(seconds);
            }

            destroyQueue.ForEach(o => { if (o is not null) o.destroyed = true; });
            destroyQueue.Clear();
            SceneManager.Finish();
            GameObject.all.RemoveAll(o => o.destroyed);
        }

        static void Send(string message)
        {
            foreach (var script in GameObject.Live().OfType<MonoBehaviour>().Where(b => b.started).ToArray())
            {
                script.Send(message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// Runs a coroutine up to its next yield; it stops with its object.
        /// </summary>
        static void Step(Routine routine)
        {
            routine.frame = frame;
            if (routine.owner.Gone || !routine.owner.gameObject.activeSelf || !routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wakeAt = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0f;
        }
    }
}
