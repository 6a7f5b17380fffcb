/*
 * On scene start, if the RegresoDesdeJefe2 flag in PlayerPrefs is 1, moves the Player-tagged
 * object to ReturnPoint2, clears the flag and deactivates ActivationBoss2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneReturnManager2 : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("RegresoDesdeJefe2", 0) == 1)
        {
            GameObject returnPoint = GameObject.Find("ReturnPoint2");
            GameObject player = GameObject.FindGameObjectWithTag("Player");

            if (returnPoint != null && player != null)
            {
                player.transform.position = returnPoint.transform.position;
            }

            PlayerPrefs.SetInt("RegresoDesdeJefe2", 0);

            // GameObject.Find only returns active objects, so this is null if ActivationBoss2 is
            // already inactive.
            GameObject activationObject = GameObject.Find("ActivationBoss2");
            if (activationObject != null)
            {
                activationObject.SetActive(false);
            }
        }
    }
}
