/*
 * On scene start, if the RegresoDesdeJefe flag in PlayerPrefs is 1, moves the Player-tagged object
 * to ReturnPoint, clears the flag and deactivates ActivationBoss1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneReturnManager : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("RegresoDesdeJefe", 0) == 1)
        {
            GameObject returnPoint = GameObject.Find("ReturnPoint");
            GameObject player = GameObject.FindGameObjectWithTag("Player");

            if (returnPoint != null && player != null)
            {
                player.transform.position = returnPoint.transform.position;
            }

            // The flag is reset even if either object is missing, so this return runs only once.
            PlayerPrefs.SetInt("RegresoDesdeJefe", 0);

            GameObject activationObject = GameObject.Find("ActivationBoss1");
            if (activationObject != null)
            {
                activationObject.SetActive(false);
            }
        }
    }
}
