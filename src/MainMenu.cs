using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu buttons call these methods; the scene change and the music fade run side by side as
/// separate coroutines.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public SceneTransition sceneTransition; // Asigna el script de cambio de escena
    public float fadeDuration = 2f; // Duración del fade-out de la música
    public AudioSource musicSource; // Asigna el AudioSource de la música

    public void StartGame()
    {
        sceneTransition.StartGameWithFade(); // Inicia la transición a la escena del juego
        StartCoroutine(FadeOutMusic()); // Inicia la reducción del volumen de la música
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Fades from the current volume to silence over fadeDuration seconds of scaled time, then
    /// stops the source.
    /// </summary>
    private IEnumerator FadeOutMusic()
    {
        float startVolume = musicSource.volume; // Guarda el volumen original

        for (float t = 0; t < fadeDuration; t += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(startVolume, 0, t / fadeDuration); // Reduce el volumen progresivamente
            yield return null;
        }

        // The loop exits before t reaches fadeDuration, so the last frame's volume is still above
        // zero; this forces it to silence.
        musicSource.volume = 0; // Asegura que queda en 0
        musicSource.Stop(); // Detiene la música
    }
}
