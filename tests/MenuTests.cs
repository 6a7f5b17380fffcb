/*
 * Checks the main menu's behaviour by stepping whole frames through SceneTest. It covers
 * background music starting, the staggered reveal of four menu groups, the start-game fade that
 * silences the music before the intro loads, the infernal-mode scene load, and every quit path.
 * Each test builds its objects with New, advances time with Host.Frame or Run, then asserts on
 * component state or on the active scene name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void BackgroundMusicPlaysAfterTheFirstFrame()
    {
        var music = New<AudioSource>("Music");
        music.clip = Clip(60);
        music.gameObject.AddComponent<AudioManager>();
        // The second manager has no AudioSource, so the first frame runs with one manager that has
        // nothing to play.
        New<AudioManager>("WithoutSource");

        Host.Frame(Frame);

        Assert.True(music.isPlaying);
    }

    [Fact]
    public void MenuRevealsTitleStartInfernalAndExitInTurn()
    {
        var menu = New<MenuSequence>("MenuSequence");
        var groups = new[]
        {
            menu.titleText = New<CanvasGroup>("Title"),
            menu.startButton = New<CanvasGroup>("Start"),
            menu.infernalModeButton = New<CanvasGroup>("Infernal"),
            menu.exitButton = New<CanvasGroup>("Exit"),
        };
        var shownAt = new float[4];

        Host.Frame(Frame);
        // After only one frame, all four groups are still fully transparent.
        Assert.All(groups, g => Assert.Equal(0f, g.alpha));
        // Frame 1 already ran above, so counting starts at 2 and ends at 540, which is 9 s.
        for (int frame = 2; frame <= 9 * 60; frame++)
        {
            Host.Frame(Frame);
            for (int i = 0; i < 4; i++)
            {
                // Keeps only the first time each group reaches full alpha, since a nonzero entry
                // is never overwritten. For example, frame 120 records 2.0 s.
                shownAt[i] = shownAt[i] == 0 && groups[i].alpha == 1f ? frame * Frame : shownAt[i];
            }
        }

        for (int i = 0; i < 4; i++)
        {
            // Group i is expected at about 2i+2 s: title near 2 s, start near 4 s, infernal near 6
            // s and exit near 8 s.
            Assert.InRange(shownAt[i], 2 * i + 1.95f, 2 * i + 2.1f);
        }
    }

    [Fact]
    public void StartGameFadesToBlackSilencesTheMusicAndLoadsTheIntro()
    {
        var menu = New<MainMenu>("MainMenu");
        menu.sceneTransition = menu.gameObject.AddComponent<SceneTransition>();
        menu.sceneTransition.fadeImage = New<Image>("Fade");
        var music = menu.musicSource = New<AudioSource>("Music");
        music.clip = Clip(60);
        music.gameObject.AddComponent<AudioManager>();
        Host.Frame(Frame);

        menu.StartGame();
        Run(1.1f);
        Assert.Equal(1f, menu.sceneTransition.fadeImage.color.a);
        // At 1.1 s the fade is already opaque while the music is only about halfway down.
        Assert.InRange(music.volume, 0.4f, 0.5f);
        Run(0.8f);
        // At 1.9 s no scene has loaded yet, and by 2.05 s the intro has, so the load falls in that
        // window.
        Assert.Equal("", ActiveScene);
        Run(0.15f);

        Assert.Equal("IntroScene", ActiveScene);
        Assert.Equal(0f, music.volume);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void InfernalModeButtonLoadsModoInfernal()
    {
        New<MenuManager>().CargarModoInfernal();
        Host.Frame(Frame);

        Assert.Equal("ModoInfernal", ActiveScene);
    }

    [Fact]
    public void EachQuitEndsTheGameAndThePauseMenusRestoresTime()
    {
        int quits = 0;
        Action quit = () => quits++;
        // Application.quitting is static, so the handler is removed again before the asserts to
        // keep it from counting in later tests.
        Application.quitting += quit;
        var pause = New<GlobalPauseMenu>();
        pause.pauseMenuUI = new GameObject("PauseMenu");
        Time.timeScale = 0f;

        New<MainMenu>().QuitGame();
        New<QuitGame>().Quit();
        // The pause menu's quit must also put the time scale back from 0 to 1.
        pause.QuitGame();
        Application.quitting -= quit;

        Assert.Equal(3, quits);
        Assert.Equal(1f, Time.timeScale);
    }
}
