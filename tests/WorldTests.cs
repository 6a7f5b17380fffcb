/*
 * Checks world objects from the infernal and music scenes. These are a rising camera that destroys
 * a player left below it and returns to MainMenu, flames pinned under the camera, music zones that
 * play only while a Player-tagged collider is inside, and a meteor sound started by newly emitted
 * particles. Each test places objects by hand, steps frames and asserts on positions, playback or
 * the active scene.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void InfernalCameraRisesAndKillsAPlayerLeftBehind()
    {
        var player = new GameObject("Player").transform;
        var camera = New<CameraFollowInfernalMode>("Main Camera");
        camera.player = player;
        camera.transform.position = new Vector3(0, -3, -10);
        var withoutPlayer = New<CameraFollowInfernalMode>("Other Camera");
        withoutPlayer.transform.position = new Vector3(0, 5, -10);

        Run(1f);
        // The camera climbs from y -3 to about -1 in one second, about 2 units per second, while
        // the player at y 0 is still below it.
        Assert.InRange(camera.transform.position.y, -1.05f, -0.95f);
        Assert.True(player != null);
        // A camera without a player neither moves nor fails; it only logs the missing assignment.
        Assert.Equal(new Vector3(0, 5, -10), withoutPlayer.transform.position);
        Assert.Contains("El jugador no está asignado en la cámara", Log);
        Run(1.1f);

        // By 2.1 s the camera has passed the player, who is destroyed, and the main menu is
        // loaded.
        Assert.True(player == null);
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void FlamesKeepUnderTheCameraAtTheirOwnDepth()
    {
        var camera = New<Camera>("Main Camera");
        camera.transform.position = new Vector3(2, 5, -10);
        var flames = New<FlamesFollowCamera>("Flames");
        flames.transform.position = new Vector3(0, 0, 3);
        Set(flames, "cameraTransform", camera.transform);

        Host.Frame(Frame);
        // Flames take the camera's x and its y minus 1, but keep their own z of 3.
        Assert.Equal(new Vector3(2, 4, 3), flames.transform.position);
        camera.transform.position = new Vector3(7, 9, -10);
        Host.Frame(Frame);

        Assert.Equal(new Vector3(7, 8, 3), flames.transform.position);
    }

    [Fact]
    public void EachMusicZonePlaysOnlyWhileThePlayerIsInside()
    {
        CheckZone<MusicZone1>();
        CheckZone<MusicZone2>();
        CheckZone<MusicZone2_1>();
    }

    static void CheckZone<T>() where T : Component, new()
    {
        // Each zone type is checked in the same test, so the state is reset before building the
        // next set.
        Host.Reset();
        var zone = New<BoxCollider2D>("Zone");
        zone.isTrigger = true;
        zone.size = new Vector2(4, 4);
        var music = New<AudioSource>("Music");
        music.clip = Clip(60);
        Set(zone.gameObject.AddComponent<T>(), "musicSource", music);
        var crate = New<BoxCollider2D>("Crate");
        var player = New<BoxCollider2D>("Player");
        player.gameObject.tag = "Player";
        crate.transform.position = player.transform.position = new Vector3(10, 0, 0);
        Run(0.1f);

        crate.transform.position = Vector3.zero;
        Run(0.1f);
        // An untagged collider inside the zone must not start the music.
        Assert.False(music.isPlaying);
        player.transform.position = new Vector3(1, 0, 0);
        Run(0.1f);
        Assert.True(music.isPlaying);
        crate.transform.position = new Vector3(10, 0, 0);
        Run(0.1f);
        // The crate leaving does not stop music while the player is still inside.
        Assert.True(music.isPlaying);
        player.transform.position = new Vector3(10, 0, 0);
        Run(0.1f);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void NewMeteorParticlesPlayTheSoundWithoutRestartingIt()
    {
        var meteor = New<MeteorSound>("Meteor");
        var sound = meteor.gameObject.AddComponent<AudioSource>();
        sound.clip = Clip(1f);
        meteor.gameObject.AddComponent<Collider>();
        var particles = meteor.meteorParticleSystem = New<ParticleSystem>("Particles");
        particles.Play();
        Run(0.1f);
        // A playing particle system with nothing emitted yet stays silent.
        Assert.False(sound.isPlaying);

        particles.Emit(1);
        Host.Frame(Frame);
        Assert.True(sound.isPlaying);
        Run(0.5f);
        particles.Emit(3);
        Run(0.6f);
        // Emitting 3 more at 0.5 s does not restart the 1 s clip, so it has ended by 1.1 s.
        Assert.False(sound.isPlaying);

        particles.Emit(1);
        Host.Frame(Frame);
        // A later emission once the sound has stopped starts it again.
        Assert.True(sound.isPlaying);
    }
}
