using UnityEngine;

public class NPCInteraction : MonoBehaviour
{
    /// <summary>
    /// This prompt object must be assigned, since Start deactivates it without a null check.
    /// </summary>
    public GameObject TeclaE; // La "E" visual que aparece cuando el jugador está cerca
    private bool isPlayerNearby; // Verifica si el jugador está en el área de interacción

    private void Start()
    {
        TeclaE.SetActive(false); // Desactivar la "E" cuando el jugador está fuera del rango
    }

    // Detectar cuando el jugador entra en el área de interacción
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) // Si el objeto que entra es el jugador
        {
            TeclaE.SetActive(true); // Activa la "E"
            isPlayerNearby = true; // El jugador está cerca
        }
    }

    // Detectar cuando el jugador sale del área de interacción
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player")) // Si el objeto que sale es el jugador
        {
            TeclaE.SetActive(false); // Desactiva la "E"
            isPlayerNearby = false; // El jugador ya no está cerca
        }
    }

    // Detectar cuando el jugador presiona la tecla "E" mientras está cerca del NPC
    private void Update()
    {
        if (isPlayerNearby && Input.GetKeyDown(KeyCode.E)) // Si el jugador está cerca y presiona "E"
        {
            // The manager is looked up on every press. If the scene has no DialogueManager, the
            // lookup returns null and the call throws.
            FindObjectOfType<DialogueManager>().iniciarDialogo(); 
        }
    }
}
