/*
 * Walks a CharacterController with the movement axes and turns with the mouse: horizontal mouse
 * motion yaws this body, vertical motion pitches the main camera.
 */
using UnityEngine;

public class PlayerM : MonoBehaviour
{
    public CharacterController controller;
    public float speed = 12f;
    public float mouseSensitivity = 100f;
    /// <summary>
    /// Accumulated pitch in degrees, kept within -90 to 90 so the view never flips.
    /// </summary>
    private float xRotation = 0f;
    private Transform cam;

    void Start() {
        Cursor.lockState = CursorLockMode.None;
        cam = Camera.main.gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0 ) {
            Vector3 move = transform.right * Input.GetAxis("Horizontal") + transform.forward * Input.GetAxis("Vertical");
            // With speed 12, full input and a 0.02 s frame, this moves 0.24 units.
            controller.Move(move * speed * Time.deltaTime);
        }	
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        if( mouseX != 0 | mouseY != 0 ) {
            xRotation -= mouseY;
            xRotation = Mathf.Clamp(xRotation, -90f, 90f);

            cam.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
            transform.Rotate(Vector3.up * mouseX);
        }
    }
}
