using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A single persistent pause menu across scenes. Escape toggles it, and the pause works by freezing
/// timeScale.
/// </summary>
public class GlobalPauseMenu : MonoBehaviour
{
    public GameObject pauseMenuUI;  // Asigna tu panel de pausa en el Inspector
    private bool isPaused = false;

    private static GlobalPauseMenu instance; // Hace que sea un manager global

    void Awake()
    {
        if (instance == null)
        {
            // The first instance survives scene loads together with its panel.
            instance = this;
            DontDestroyOnLoad(gameObject); // Evita que se destruya al cambiar de escena
            // The panel is kept alive on its own, so it must be a root object for
            // DontDestroyOnLoad to take it.
            DontDestroyOnLoad(pauseMenuUI); // Evita que se destruya al cambiar de escena
        }
        else
        {
            // A duplicate arriving with a new scene removes itself and its own panel, leaving the
            // original in charge.
            Destroy(gameObject);
            Destroy(pauseMenuUI);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) // Detecta ESC en cualquier escena
        {
            if (isPaused)
                ResumeGame();
            else
                PauseGame();
        }
    }

    public void ResumeGame()
    {
        pauseMenuUI.SetActive(false);
        // Coroutines that count Time.deltaTime, such as the fades, stall while timeScale is 0 and
        // resume after this.
        Time.timeScale = 1f;
        isPaused = false;
    }

    public void PauseGame()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        isPaused = true;
    }

    public void QuitGame()
    {
        // Time scale is restored before quitting; in the editor Quit does nothing, so play
        // continues unpaused.
        Time.timeScale = 1f;
        Application.Quit();
    }
}
