/*
 * First-person look: vertical mouse movement pitches this camera, clamped to ±90 degrees, and
 * horizontal movement yaws playerBody. Sensitivity can be zeroed and later restored from the saved
 * MouseSensitivity preference.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 1f;

    public Transform playerBody;

    float xRotation = 0f;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {

            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

            xRotation -= mouseY;
            // Clamping the accumulated pitch stops the view from flipping over past straight up or
            // straight down.
            xRotation = Mathf.Clamp(xRotation, -90f, 90f);

            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

            playerBody.Rotate(Vector3.up * mouseX);


    }
    public void nullasens()
    {
        mouseSensitivity = 0;
    }
    public void visszasens()
    {
        mouseSensitivity = PlayerPrefs.GetFloat("MouseSensitivity", 1);
    }

    public void ChangeMouseSens(float newSensitivity)
    {
        mouseSensitivity = newSensitivity;
    }
}
