using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades a black image in and, after an extra pause, loads the intro scene. The image must be
/// assigned, because Start uses it without a null check.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    public Image fadeImage; // Imagen negra que cubrirá la pantalla
    public float fadeDuration = 1f; // Duración del fade-out antes del cambio de escena
    public float delayAfterFade = 1f; // Tiempo de pausa antes de cargar la nueva escena

    private void Start()
    {
        fadeImage.color = new Color(0, 0, 0, 0); // Asegurar que la imagen está invisible al inicio
    }

    /// <summary>
    /// Calling this twice starts two fades that race each other; whichever finishes first loads the
    /// scene.
    /// </summary>
    public void StartGameWithFade()
    {
        StartCoroutine(FadeOutAndLoadScene("IntroScene"));
    }

    private IEnumerator FadeOutAndLoadScene(string sceneName)
    {
        float timer = 0f;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            // Lerp clamps its factor, so when the timer overshoots, alpha stays at 1.
            float alpha = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            fadeImage.color = new Color(0, 0, 0, alpha);
            yield return null;
        }

        // This adds delayAfterFade seconds of full black on top of the fade, so the total is about
        // 2 s with the defaults.
        yield return new WaitForSeconds(delayAfterFade); // Espera antes de cargar la nueva escena

        SceneManager.LoadScene(sceneName); // Carga la nueva escena
    }
}
