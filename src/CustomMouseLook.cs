using UnityEngine;

/// <summary>
/// Turns the kitten with the mouse: yaw from Mouse X, pitch from Mouse Y.
/// </summary>
public class CustomMouseLook : MonoBehaviour
{
    public float sensitivity = 2f;

    void Update()
    {
        transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0f) * sensitivity);
    }
}
