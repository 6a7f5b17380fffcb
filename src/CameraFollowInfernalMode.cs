using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Rises at a constant speed every frame, whatever the player does. The player dies once they fall
/// deadZone units below this object's y.
/// </summary>
public class CameraFollowInfernalMode : MonoBehaviour
{
    public float speed = 2f;  // Velocidad de ascenso de la cámara
    public float deadZone = 1f;  // Cuánto puede quedarse el personaje atrás antes de morir
    public Transform player;  // Referencia al personaje

    private Camera mainCamera;

    private void Start()
    {
        mainCamera = Camera.main;
        if (player == null)
        {
            Debug.LogError("El jugador no está asignado en la cámara");
        }
    }

    /// <summary>
    /// Without a player assigned, the camera neither rises nor checks for death.
    /// </summary>
    private void Update()
    {
        if (player != null)
        {
            // Mueve la cámara hacia arriba de forma gradual
            transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);

            // Verifica si el personaje está demasiado por debajo de la cámara (debajo de la deadZone)
            if (player.position.y <= transform.position.y - deadZone)
            {
                // For example, with speed 2 and deadZone 1, a player standing still at the start
                // height dies after about 0.5 s.
                Die(); // El personaje muere
            }
        }
    }

    private void Die()
    {
        Destroy(player.gameObject);  // Eliminar al personaje
        Debug.Log("¡El jugador ha muerto por no escalar rápido suficiente!");
        // Loading the main menu replaces the whole scene, so destroying the player first matters
        // only for the rest of this frame.
        SceneManager.LoadScene("MainMenu");
    }
}
