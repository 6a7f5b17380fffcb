/*
 * When the scene starts, fades a full-screen black image from opaque to clear over
 * duracionTransicion seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PrimeraSceneTransition : MonoBehaviour
{
    public Image panelNegro;
    public float duracionTransicion = 2f;

    void Start()
    {
        // With no panel assigned, the fade is skipped entirely.
        if (panelNegro != null)
        {
            panelNegro.color = Color.black;
            StartCoroutine(TransicionAjuste());
        }
    }

    IEnumerator TransicionAjuste()
    {
        float tiempo = 0f;

        while (tiempo < duracionTransicion)
        {
            tiempo += Time.deltaTime;
            // With duracionTransicion 2, a frame at tiempo 0.5 gives alpha 0.75. Lerp clamps once
            // tiempo passes the duration, so the last frame sets alpha 0.
            float alpha = Mathf.Lerp(1f, 0f, tiempo / duracionTransicion);
            if (panelNegro != null)
            {
                 panelNegro.color = new Color(0f, 0f, 0f, alpha);
            }
            yield return null;
        }
    }
}
