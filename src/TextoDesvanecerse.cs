/*
 * Hides this object's Text, then after 3 seconds fades it in over 1 second, keeps it shown for 5
 * seconds, fades it out over 1 second and destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextoDesvanecerse : MonoBehaviour
{
    private Text texto;
    private float tiempoAntesDeAparecer = 3f;
    private float tiempoVisible = 5f;
    private float duracionTransicion = 1f;

    void Start()
    {
        texto = GetComponent<Text>();
        if (texto == null)
        {
            Debug.LogError("No se encontró el componente Text en este objeto.");
            // Without a Text component, the coroutine never starts and the object is not
            // destroyed.
            return;
        }
        
        Color colorInicial = texto.color;
        // Only alpha is cleared, so the Text keeps its own RGB through both fades.
        colorInicial.a = 0f;
        texto.color = colorInicial;
        
        StartCoroutine(MostrarYDesvanecerTexto());
    }

    IEnumerator MostrarYDesvanecerTexto()
    {
        yield return new WaitForSeconds(tiempoAntesDeAparecer);

        float tiempo = 0f;
        while (tiempo < duracionTransicion)
        {
            Color nuevoColor = texto.color;
            // Alpha is set before tiempo advances, so the first frame shows 0 and the last in-loop
            // value stays below 1.
            nuevoColor.a = Mathf.Lerp(0f, 1f, tiempo / duracionTransicion);
            texto.color = nuevoColor;
            tiempo += Time.deltaTime;
            yield return null;
        }

        texto.color = new Color(texto.color.r, texto.color.g, texto.color.b, 1f);

        yield return new WaitForSeconds(tiempoVisible);

        tiempo = 0f;
        while (tiempo < duracionTransicion)
        {
            Color nuevoColor = texto.color;
            nuevoColor.a = Mathf.Lerp(1f, 0f, tiempo / duracionTransicion);
            texto.color = nuevoColor;
            tiempo += Time.deltaTime;
            yield return null;
        }

        texto.color = new Color(texto.color.r, texto.color.g, texto.color.b, 0f);

        // This destroys the whole GameObject, not just the Text.
        Destroy(gameObject);
    }
}
