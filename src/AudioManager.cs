using UnityEngine;

/// <summary>
/// Plays the AudioSource on this object once at Start; a missing source is ignored.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>(); // Obtiene la fuente de sonido
        PlayBackgroundMusic(); // Reproduce el audio
    }

    void PlayBackgroundMusic()
    {
        if (audioSource != null)
        {
            audioSource.Play(); // Reproduce la música mientras la escena está activa
        }
    }
}
