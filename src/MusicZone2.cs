using UnityEngine;

/// <summary>
/// Music plays while the player is inside this trigger and stops on exit. Re-entering restarts the
/// clip from the beginning.
/// </summary>
public class MusicZone2 : MonoBehaviour
{
      public AudioSource musicSource; // Asigna el AudioSource desde el Editor

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects tagged Player count, and the trigger needs a 2D collider set as a trigger.
        if (other.CompareTag("Player")) // Asegúrate de que el jugador tenga el tag "Player"
        {
            musicSource.Play(); // Reproduce la música
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            musicSource.Stop(); // Detiene la música al salir
        }
    }
}
