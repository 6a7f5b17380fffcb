/*
 * Loads the ModoInfernal scene immediately, with no fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public void CargarModoInfernal()
    {
        SceneManager.LoadScene("ModoInfernal");
    }
}
