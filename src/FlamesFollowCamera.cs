/*
 * Each frame, moves this object to the camera's x and to the camera's y plus offsetY, keeping its
 * own z.
 */
using UnityEngine;

public class FlamesFollowCamera : MonoBehaviour
{
    [SerializeField]
    private Transform cameraTransform;
    [SerializeField]
    private float offsetY = -1f;

    void Update()
    {
        // With no camera assigned, the object stays where it is.
        if (cameraTransform != null)
        {
            transform.position = new Vector3(
                cameraTransform.position.x,
                cameraTransform.position.y + offsetY,
                transform.position.z);
        }
    }
}
