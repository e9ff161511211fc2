/*
 * Drives a camera each frame from keyboard and mouse. A and D pan it along x within plus or minus
 * panLimit.x, and the scroll wheel zooms by stepping the Camera field of view between 15 and 65. R
 * restores the pose captured in Start with a field of view of 60, and holding the rotation key
 * spins m_Transform around the world up axis. Zoom is blocked while outUI is true; only insideUI
 * and outsideUI change that flag.
 */
using UnityEngine;

public class CameraSimple : MonoBehaviour
{
    public float panSpeed = 20f;
    public float scrollSpeed = 20f;
    public bool useMouseRotation = true;
    public KeyCode mouseRotationKey = KeyCode.Mouse1;
    public float mouseRotationSpeed = 10f;

    public float zoomSpeed = 5f;
    public float minZ;
    public float maxZ;

    // Limits
    public Vector2 panLimit;
    public Transform m_Transform;
    public float zoomY;
    public float zoomZ;
    public Vector3 Start_pos;
    public Quaternion Start_ros;
    public bool outUI;
   
    private Vector2 MouseAxis
    {
        get
        {
            return new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }
    }



    void Start()
    {
        
        // Captured once so that the R key can put the camera back where the scene started it.
        Start_pos= gameObject.GetComponent<Transform>().position;
        Start_ros = gameObject.GetComponent<Transform>().rotation;



    }
    public void insideUI()
    {
        outUI = true;
    }
    public void outsideUI()
    {
        outUI = false;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;

        if (Input.GetKey("d"))
        {
            pos.x += panSpeed * Time.deltaTime;
        }

        if (Input.GetKey("a"))
        {
            pos.x -= panSpeed * Time.deltaTime;
        }



        // Each frame with scroll moves the view by a fixed 5 degrees, whatever the scroll amount.
        // From 60 it can go down to 15 (60, 55, ..., 20, 15) and up to 65, then the bounds checks
        // stop it.
        if (GetComponent<Camera>().fieldOfView > 15 && Input.GetAxis("Mouse ScrollWheel") > 0 && outUI == false)
            GetComponent<Camera>().fieldOfView -= 5;

        if (GetComponent<Camera>().fieldOfView < 65 && Input.GetAxis("Mouse ScrollWheel") < 0 && outUI == false)
            GetComponent<Camera>().fieldOfView += 5;


        //Moving Oject Around



        pos.z = Mathf.Clamp(pos.z, minZ, maxZ);

        // With panLimit.x of 10, x stays in -10..10; z is clamped to minZ..maxZ even though no key
        // here moves it.
        pos.x = Mathf.Clamp(pos.x, -panLimit.x, panLimit.x);



        transform.position = pos;









        //Resetting Camera
        if (Input.GetKey("r"))
        {
            // This runs after the pan write above, so on a frame with R held the reset overrides
            // that frame's panning.
            gameObject.transform.position = Start_pos;
            gameObject.transform.rotation = Start_ros;
            GetComponent<Camera>().fieldOfView = 60;
        }





        if (useMouseRotation && Input.GetKey(mouseRotationKey))
        {
            // This rotates m_Transform, which can be a different object from this one. The angle
            // is the negative of the horizontal mouse movement times speed times frame time; for
            // example, Mouse X 2, speed 10 and 0.02 s give -0.4 degrees.
            m_Transform.Rotate(Vector3.up, -MouseAxis.x * Time.deltaTime * mouseRotationSpeed, Space.World);
        }
    }
}
