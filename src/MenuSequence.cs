using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reveals the title and then each button in a fixed order, with each fade running on its own.
/// </summary>
public class MenuSequence : MonoBehaviour
{
    public CanvasGroup titleText;       // CanvasGroup for title text
    public CanvasGroup startButton;     // CanvasGroup for start button
    public CanvasGroup exitButton;      // CanvasGroup for exit button
    public CanvasGroup infernalModeButton; // CanvasGroup for Modo Infernal button
    public float fadeDuration = 1f;     // Duration of the fade transition
    public float delayTitle = 1f;       // Delay before showing the title
    public float delayButton = 2f;      // Delay between showing each button

    /// <summary>
    /// All four groups start fully transparent so nothing flashes on screen before its turn in the
    /// sequence.
    /// </summary>
    void Start()
    {
        // Initialize all elements with alpha = 0 (hidden)
        titleText.alpha = 0;
        startButton.alpha = 0;
        exitButton.alpha = 0;
        infernalModeButton.alpha = 0;

        // Start the coroutine to control the sequence
        StartCoroutine(ShowMenuSequence());
    }

    /// <summary>
    /// Each fade is started without waiting for it, so if fadeDuration is longer than the delays,
    /// the fades overlap. With the defaults, the title appears at 1 s, start at 3 s, infernal mode
    /// at 5 s and exit at 7 s.
    /// </summary>
    IEnumerator ShowMenuSequence()
    {
        // Wait for the specified delay before showing the title
        yield return new WaitForSeconds(delayTitle);
        StartCoroutine(FadeIn(titleText));

        // Wait before showing the start button
        yield return new WaitForSeconds(delayButton);
        StartCoroutine(FadeIn(startButton));

        // Wait before showing the Modo Infernal button
        yield return new WaitForSeconds(delayButton);
        StartCoroutine(FadeIn(infernalModeButton));

        // Wait before showing the exit button
        yield return new WaitForSeconds(delayButton);
        StartCoroutine(FadeIn(exitButton));
    }

    // Coroutine to smoothly make UI elements visible
    IEnumerator FadeIn(CanvasGroup uiElement)
    {
        float elapsedTime = 0f;

        // Increase alpha gradually until the UI element is fully visible
        while (elapsedTime < fadeDuration)
        {
            elapsedTime += Time.deltaTime;
            // Clamp01 caps alpha at 1 when the last frame overshoots fadeDuration, so the element
            // always ends fully visible.
            uiElement.alpha = Mathf.Clamp01(elapsedTime / fadeDuration); // Gradual transition
            yield return null; // Wait for the next frame
        }
    }
}
