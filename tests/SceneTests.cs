/*
 * Checks scene-level helpers. These are the global pause menu that freezes time and survives scene
 * loads as a single instance, fades on the first scene and on intro text, boss-intro and generic
 * transitions that fade to black before loading, the PlayerPrefs-flagged return from a boss, and
 * the one-shot respawn position. Generic helpers run one script for each pair of near-identical
 * components.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : SceneTest
{
    [Fact]
    public void PauseMenuStopsTimeAndOutlivesSceneLoadsAlone()
    {
        var pause = New<GlobalPauseMenu>("GlobalPauseMenu");
        var panel = pause.pauseMenuUI = new GameObject("PauseMenu");
        panel.SetActive(false);
        var fade = New<PrimeraSceneTransition>();
        fade.panelNegro = New<Image>("Panel");
        // After half a second the first-scene fade is partway, so any stall while paused can be
        // measured.
        Run(0.5f);

        Press(KeyCode.Escape);
        float stalled = fade.panelNegro.color.a;
        Run(1f);
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // With the time scale at 0, the fade alpha must not change over a whole second.
        Assert.Equal(stalled, fade.panelNegro.color.a);

        Press(KeyCode.Escape);
        Run(0.5f);
        Assert.False(panel.activeSelf);
        // Once resumed, the fade carries on from where it stalled.
        Assert.True(fade.panelNegro.color.a < stalled);

        Press(KeyCode.Escape);
        // ResumeGame closes the panel opened by the third Escape and restores normal time without
        // a second key press.
        pause.ResumeGame();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        SceneManager.LoadScene("IntroScene");
        var second = New<GlobalPauseMenu>("GlobalPauseMenu");
        var secondPanel = second.pauseMenuUI = new GameObject("PauseMenu");
        Run(0.1f);
        Assert.True(pause != null && panel != null);
        // The copy created after the load is destroyed along with its panel, while the first
        // survives; Unity's overloaded == reports destroyed objects as null.
        Assert.True(second == null && secondPanel == null);
        Press(KeyCode.Escape);
        // The surviving menu still answers Escape in the new scene.
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void FirstSceneFadesInFromBlack()
    {
        var transition = New<PrimeraSceneTransition>();
        var panel = transition.panelNegro = New<Image>("PanelNegro");

        Host.Frame(Frame);
        // On the first frame the panel is almost opaque, and after duracionTransicion seconds it
        // is fully clear.
        Assert.True(panel.color.a > 0.99f);
        Run(transition.duracionTransicion);

        Assert.Equal(0f, panel.color.a);
    }

    [Fact]
    public void IntroTextFadesInAndOutThenGoes()
    {
        var text = New<Text>("Texto");
        text.gameObject.AddComponent<TextoDesvanecerse>();
        var withoutText = New<TextoDesvanecerse>("SinTexto");

        Run(2.9f);
        // Text stays invisible until about 2.9 s, is half visible near 3.5 s, and is fully visible
        // by 8.5 s.
        Assert.Equal(0f, text.color.a);
        Run(0.6f);
        Assert.InRange(text.color.a, 0.3f, 0.7f);
        Run(5f);
        Assert.Equal(1f, text.color.a);
        Run(1f);
        Assert.InRange(text.color.a, 0.3f, 0.7f);
        Run(0.6f);

        // By about 10.1 s the text object has faded out again and been destroyed.
        Assert.True(text == null);
        // The component placed on an object without Text is not destroyed and only logs its
        // message.
        Assert.True(withoutText != null);
        Assert.Contains("No se encontró el componente Text en este objeto.", Log);
    }

    [Fact]
    public void BossIntrosFadeToBlackAndLoadTheirScenes()
    {
        CheckBossIntro<SceneTransitionBoss1>("IntroBoss1", boss => boss.StartGameWithFade());
        CheckBossIntro<SceneTransitionBoss2>("IntroBoss2", boss => boss.StartGameWithFade());
    }

    static void CheckBossIntro<T>(string scene, System.Action<T> startGameWithFade) where T : Component, new()
    {
        var boss = New<T>();
        var fade = New<Image>("Fade");
        // Set is used because fadeImage may be a private serialized field.
        Set(boss, "fadeImage", fade);
        Host.Frame(Frame);
        startGameWithFade(boss);
        Run(1.1f);
        Assert.Equal(Color.black, fade.color);
        Run(1f);
        // The image is solid black at 1.1 s and the boss scene is active by 2.1 s.
        Assert.Equal(scene, ActiveScene);
    }

    [Fact]
    public void SceneChangeShowsTheCanvasFadesToBlackAndLoads()
    {
        var manager = New<SceneTransitionManager>();
        var canvas = manager.transitionCanvas = New<Canvas>("Canvas");
        var black = manager.blackScreen = New<Image>("Negro");
        var withoutCanvas = New<SceneTransitionManager>();
        Host.Frame(Frame);
        // The transition canvas is hidden from the first frame.
        Assert.False(canvas.gameObject.activeSelf);

        withoutCanvas.LoadScene("Nivel2");
        Run(2f);
        // A manager without a canvas or image never loads the requested scene, even after 2 s.
        Assert.Equal("", ActiveScene);

        manager.LoadScene("Nivel2");
        Run(0.5f);
        Assert.True(canvas.gameObject.activeSelf);
        // Half a second into the transition, the canvas is shown and the black image is about half
        // opaque; the scene loads by 1.1 s.
        Assert.InRange(black.color.a, 0.4f, 0.6f);
        Run(0.6f);
        Assert.Equal("Nivel2", ActiveScene);
    }

    [Fact]
    public void ReturnFromEitherBossMovesThePlayerOnlyWhenFlagged()
    {
        CheckReturn<SceneReturnManager>("RegresoDesdeJefe", "ReturnPoint", "ActivationBoss1");
        // Host.Reset clears the first case's objects so the second manager finds only its own
        // Player and points.
        Host.Reset();
        CheckReturn<SceneReturnManager2>("RegresoDesdeJefe2", "ReturnPoint2", "ActivationBoss2");
    }

    static void CheckReturn<T>(string flag, string point, string activation) where T : Component, new()
    {
        var player = new GameObject("Player") { tag = "Player" };
        new GameObject(point).transform.position = new Vector3(5, 2, 0);
        var boss = new GameObject(activation);
        New<T>();
        Host.Frame(Frame);
        Assert.Equal(Vector3.zero, player.transform.position);
        // Without the flag, the player stays at the origin and the boss activation object stays
        // active.
        Assert.True(boss.activeSelf);

        PlayerPrefs.SetInt(flag, 1);
        New<T>();
        Host.Frame(Frame);

        Assert.Equal(new Vector3(5, 2, 0), player.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt(flag, 0));
        // With the flag set to 1, the player moves to the return point, the flag is cleared to 0
        // and the activation object is switched off.
        Assert.False(boss.activeSelf);
    }

    [Fact]
    public void RespawnMovesToTheStoredPositionOnce()
    {
        RespawnManager.respawnPosition = new Vector3(3, 4, 0);
        var respawned = New<RespawnManager>();
        Host.Frame(Frame);
        var stays = New<RespawnManager>();
        stays.transform.position = new Vector3(1, 1, 0);
        Host.Frame(Frame);

        Assert.Equal(new Vector3(3, 4, 0), respawned.transform.position);
        // The first manager applies the stored position and then zeroes it.
        Assert.Equal(Vector3.zero, RespawnManager.respawnPosition);
        // With the stored value back at zero, the second manager leaves its object where it was.
        Assert.Equal(new Vector3(1, 1, 0), stays.transform.position);
    }
}
