using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test clean, builds objects as a scene would and runs frames of 1/60 s.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const float Frame = 1f / 60;
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Host.Reset();
        Console.SetOut(log);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Log => log.ToString();

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    protected static T New<T>(string name = "GameObject") where T : Component, new() => new GameObject(name).AddComponent<T>();

    protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Sets a field as the Inspector would, serialized private ones included.
    /// </summary>
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Host.Frame(Frame);
        }
    }

    /// <summary>
    /// Presses a key for one frame and lets it go the next.
    /// </summary>
    protected static void Press(KeyCode key)
    {
        Host.Hold(key);
        Host.Frame(Frame);
        Host.Hold();
        Host.Frame(Frame);
    }

    /// <summary>
    /// The player as the infernal scene wires it, standing on a wide ground at the origin.
    /// </summary>
    protected static playerMov Player()
    {
        var ground = New<BoxCollider2D>("Ground");
        ground.size = new Vector2(100, 1);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        var player = New<playerMov>("Player");
        var body = player.gameObject;
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        body.AddComponent<BoxCollider2D>().offset = new Vector2(0, 0.6f);
        player.Speed = 5;
        player.FootstepAudioSource = body.AddComponent<AudioSource>();
        player.FootstepClip = Clip(0.3f);
        player.LandingAudioSource = body.AddComponent<AudioSource>();
        player.LandingClip = Clip(0.3f);
        player.JumpAudioSource = body.AddComponent<AudioSource>();
        player.JumpClip = Clip(0.3f);
        player.JumpChargeSlider = New<Slider>("JumpChargeSlider");
        return player;
    }
}
