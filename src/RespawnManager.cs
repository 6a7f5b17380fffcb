using UnityEngine;

/// <summary>
/// A static value carries the position across scene loads. Vector3.zero means nothing is stored, so
/// a real respawn at the exact origin is ignored.
/// </summary>
public class RespawnManager : MonoBehaviour
{
    public static Vector3 respawnPosition = Vector3.zero; // Guarda la posición de muerte

    void Start()
    {
        if (respawnPosition != Vector3.zero)
        {
            transform.position = respawnPosition; // Teletransporta al jugador
            // The stored position is cleared so that later loads do not teleport the player again.
            respawnPosition = Vector3.zero; // Resetea la posición para evitar errores
        }
    }
}
