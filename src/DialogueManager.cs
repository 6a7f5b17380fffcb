using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each call to iniciarDialogo shows the next line in the panel; the call after the last line hides
/// it, so the next one starts over. The player stays frozen while the panel shows.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public GameObject panelDialogo; // Panel del diálogo
    public Text textoDialogo; // Texto donde se escribe cada línea
    public string[] lineas; // Líneas del diálogo
    private int lineaActual = -1; // Línea que se muestra; -1 si el diálogo está cerrado

    private void Start()
    {
        panelDialogo.SetActive(false); // Ocultar el panel hasta que se hable con el NPC
    }

    public void iniciarDialogo()
    {
        lineaActual++;
        bool abierto = lineaActual < lineas.Length; // Tras la última línea el diálogo se cierra
        if (abierto)
        {
            textoDialogo.text = lineas[lineaActual]; // Muestra la línea siguiente
        }
        else
        {
            lineaActual = -1; // La próxima vez empieza desde la primera línea
        }
        panelDialogo.SetActive(abierto);
        FindObjectOfType<playerMov>().IsFrozen = abierto; // Congela al jugador mientras habla
    }
}
