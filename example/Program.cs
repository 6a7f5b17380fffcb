// The Unity host's part on the stand-in: builds the scenes as the Inspector would wire them, runs
// frames of 1/60 s and reads what to do from stdin, a line at a time (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Every frame the host runs lasts this long, so a line starting with SECONDS becomes about SECONDS
// × 60 frames.
const float Frame = 1f / 60;
bool running = true;
// Quitting only clears this flag. The read loop checks it before each line and the hold loop
// checks it before each frame, so nothing more runs after a quit.
Application.quitting += () => running = false;
// The host finishes a scene load at the end of a frame, after the old objects are marked
// destroyed. Each scene's objects are therefore created afresh here, by scene name, and a name
// with no builder builds nothing.
SceneManager.sceneLoaded += (scene, mode) =>
{
    if (scene.name == "MainMenu")
    {
        BuildMainMenu();
    }
    else if (scene.name == "ModoInfernal")
    {
        BuildModoInfernal();
    }
};
// Each click calls the handler that button would call. Find sees only active objects that have not
// been destroyed, so a click whose script is absent does nothing.
var clicks = new Dictionary<string, Action>
{
    ["start"] = () => Find<MainMenu>()?.StartGame(),
    ["infernal"] = () => Find<MenuManager>()?.CargarModoInfernal(),
    ["exit"] = () => Find<MainMenu>()?.QuitGame(),
    ["resume"] = () => Find<GlobalPauseMenu>()?.ResumeGame(),
    ["quit"] = () => Find<GlobalPauseMenu>()?.QuitGame(),
};

// LoadScene only records the name, and the MainMenu objects are built at the end of the first
// frame.
SceneManager.LoadScene("MainMenu");
Host.Frame(Frame);
Host.Frame(Frame); // The menu built on sceneLoaded starts on the frame after the load
Console.WriteLine(Status());
// Reading ends at the end of input or once the game has quit.
while (running && Console.ReadLine() is string line)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A click is exactly two words. One frame follows it so that anything the handler defers to
    // the end of a frame, such as a scene load or a Destroy, has happened before the status line.
    if (words.Length == 2 && words[0] == "click" && clicks.TryGetValue(words[1], out var click))
    {
        click();
        Host.Frame(Frame);
    }
    else if (words.Length > 0 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
        && words.Skip(1).All(Enum.GetNames<KeyCode>().Contains))
    {
        // Every word after the first must be a KeyCode name spelled exactly, so "0.5 D Space"
        // holds D and Space together for the whole stretch.
        Host.Hold(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
        // The frame count is SECONDS / Frame, rounded. For example, 0.5 gives 30 frames, 0.01
        // gives 0.6 and rounds to 1, and 0.005 gives 0.3 and rounds to 0, so no frame runs.
        for (int i = 0; i < Math.Round(seconds / Frame) && running; i++)
        {
            Host.Frame(Frame);
        }
        // With no keys, every key is released, and the release shows as GetKeyUp on the next frame
        // the host runs.
        Host.Hold();
    }
    else
    {
        // An unreadable line runs no frame and prints no status.
        Console.WriteLine($"Can't read \"{line}\": write SECONDS [KEY ...] or click start|infernal|exit|resume|quit");
        continue;
    }
    Console.WriteLine(running ? Status() : "The game has ended.");
}

// Returns the first live component of that type, or null. With several, the one on the object
// created first wins.
static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

static T New<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

// Makes a stereo 44.1 kHz clip whose length reads back as the given seconds; for example, 120 s is
// 5,292,000 samples.
static AudioClip Clip(float seconds) => AudioClip.Create(nameof(Clip), (int)(seconds * 44100), 2, 44100, false);

// Each script sits on its own GameObject, except SceneTransition, which is added beside MainMenu,
// and AudioManager, which is added to the music object.
static void BuildMainMenu()
{
    var sequence = New<MenuSequence>("MenuSequence");
    sequence.titleText = New<CanvasGroup>("Title");
    sequence.startButton = New<CanvasGroup>("StartButton");
    sequence.infernalModeButton = New<CanvasGroup>("InfernalModeButton");
    sequence.exitButton = New<CanvasGroup>("ExitButton");
    var menu = New<MainMenu>("MainMenu");
    menu.sceneTransition = menu.gameObject.AddComponent<SceneTransition>();
    menu.sceneTransition.fadeImage = New<Image>("FadeImage");
    menu.musicSource = New<AudioSource>("Music");
    menu.musicSource.clip = Clip(120);
    menu.musicSource.loop = true;
    menu.musicSource.gameObject.AddComponent<AudioManager>();
    New<MenuManager>("MenuManager");
    var pause = New<GlobalPauseMenu>("GlobalPauseMenu");
    pause.pauseMenuUI = new GameObject("PauseMenu");
    // While inactive, PauseMenu is invisible to GameObject.Find, so Status reports paused=False
    // until something activates it.
    pause.pauseMenuUI.SetActive(false);
}

static void BuildModoInfernal()
{
    // A 40 × 1 box centred at y = -0.5, so its top face is at y = 0 and it spans x from -20 to 20.
    var ground = New<BoxCollider2D>("Ground");
    ground.size = new Vector2(40, 1);
    ground.transform.position = new Vector3(0, -0.5f, 0);
    var player = New<playerMov>("Player");
    player.gameObject.tag = "Player";
    player.gameObject.AddComponent<Rigidbody2D>();
    player.gameObject.AddComponent<Animator>();
    // With the default 1 × 1 size, this box spans 0.1 to 1.1 above the player's position. Landing
    // puts its bottom on y = 0, so the player comes to rest at y = 0 + 0.5 - 0.6 = -0.1.
    player.gameObject.AddComponent<BoxCollider2D>().offset = new Vector2(0, 0.6f);
    player.Speed = 5;
    player.FootstepAudioSource = player.gameObject.AddComponent<AudioSource>();
    player.FootstepClip = Clip(0.4f);
    player.LandingAudioSource = player.gameObject.AddComponent<AudioSource>();
    player.LandingClip = Clip(0.3f);
    player.JumpAudioSource = player.gameObject.AddComponent<AudioSource>();
    player.JumpClip = Clip(0.5f);
    player.JumpChargeSlider = New<Slider>("JumpChargeSlider");
    var camera = New<CameraFollowInfernalMode>("Main Camera");
    camera.gameObject.tag = "MainCamera";
    camera.gameObject.AddComponent<Camera>();
    camera.player = player.transform;
    camera.transform.position = new Vector3(0, -9, -10);
    var flames = New<FlamesFollowCamera>("Flames");
    flames.transform.position = new Vector3(0, 0, 1);
    // cameraTransform is not public, so it is set through reflection, as the Inspector would set
    // it.
    typeof(FlamesFollowCamera).GetField("cameraTransform", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flames, camera.transform);
}

static string Status()
{
    // paused is true only while an active object named PauseMenu exists.
    string status = $"scene={SceneManager.GetActiveScene().name} timeScale={Time.timeScale} paused={GameObject.Find("PauseMenu") != null}";
    var sequence = Find<MenuSequence>();
    var menu = Find<MainMenu>();
    // Menu values appear only when both menu scripts are live, which in practice means the
    // MainMenu scene.
    if (sequence != null && menu != null)
    {
        status += $" title={sequence.titleText.alpha:0.00} start={sequence.startButton.alpha:0.00} infernal={sequence.infernalModeButton.alpha:0.00}"
            + $" exit={sequence.exitButton.alpha:0.00} fade={menu.sceneTransition.fadeImage.color.a:0.00} music={menu.musicSource.volume:0.00}";
    }
    var player = Find<playerMov>();
    if (player != null)
    {
        var velocity = player.GetComponent<Rigidbody2D>().velocity;
        // Each source is paired with its label, and only the sources still playing are listed.
        var sounds = new[] { (player.FootstepAudioSource, "footsteps"), (player.JumpAudioSource, "jump"), (player.LandingAudioSource, "landing") };
        // flags lists only the Animator bools that are currently true, and a bool that was never
        // set reads false. The camera and flames lookups expect both objects to exist whenever the
        // player does.
        status += $" player={player.transform.position} velocity=({velocity.x:0.00}, {velocity.y:0.00})"
            + $" flags=[{string.Join(" ", new[] { "Running", "Grounded", "Jump", "Crouching" }.Where(player.GetComponent<Animator>().GetBool))}]"
            + $" camera={Find<CameraFollowInfernalMode>().transform.position.y:0.00} flames={Find<FlamesFollowCamera>().transform.position.y:0.00}"
            + $" sounds=[{string.Join(" ", sounds.Where(s => s.Item1.isPlaying).Select(s => s.Item2))}]";
    }
    return status;
}
