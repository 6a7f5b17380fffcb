using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen black image to opaque and then loads the target scene. Without a canvas
/// assigned, LoadScene does nothing at all.
/// </summary>
public class SceneTransitionManager : MonoBehaviour
{
    public Canvas transitionCanvas; // Canvas para la transición
    public Image blackScreen; // Imagen negra
    public float fadeDuration = 1f; // Tiempo de fade

    private void Start()
    {
        if (transitionCanvas != null)
        {
            transitionCanvas.gameObject.SetActive(false); // Oculta el canvas al inicio
        }
    }

    public void LoadScene(string sceneName)
    {
        if (transitionCanvas != null)
        {
            StartCoroutine(FadeOutAndLoad(sceneName)); // Inicia la transición
        }
    }

    /// <summary>
    /// The opaque screen is cleared at about 1/fadeDuration alpha per second, and the canvas is
    /// hidden again afterwards. Nothing in this class starts this coroutine.
    /// </summary>
    private IEnumerator FadeIn()
    {
        transitionCanvas.gameObject.SetActive(true); // Activa el canvas
        float alpha = 1f; // La pantalla negra empieza 100% opaca
        blackScreen.color = new Color(0, 0, 0, alpha);

        while (alpha > 0)
        {
            alpha -= Time.deltaTime / fadeDuration;
            blackScreen.color = new Color(0, 0, 0, alpha);
            yield return null;
        }

        // Alpha can step below zero on the last frame, so it is reset to exactly zero here.
        blackScreen.color = new Color(0, 0, 0, 0);
        transitionCanvas.gameObject.SetActive(false); // Oculta el canvas al finalizar
    }

    private IEnumerator FadeOutAndLoad(string sceneName)
    {
        transitionCanvas.gameObject.SetActive(true); // Activa el canvas
        float alpha = 0f;
        blackScreen.color = new Color(0, 0, 0, alpha);

        // With fadeDuration 1 at 60 fps, alpha rises by about 0.017 per frame, reaching 1 in
        // roughly 60 frames. A fadeDuration of 0 makes the step infinite, so the screen turns
        // black at once.
        while (alpha < 1)
        {
            alpha += Time.deltaTime / fadeDuration;
            blackScreen.color = new Color(0, 0, 0, alpha);
            yield return null;
        }

        SceneManager.LoadScene(sceneName); // Carga la nueva escena sin transición extra
    }
}
