/*
 * Pans a Cinemachine virtual camera along x with A and D. The scroll wheel zooms it by stepping
 * the lens field of view. This is the same pan and zoom as CameraSimple, but with no UI guard,
 * reset or rotation.
 */
using Cinemachine;
using UnityEngine;

public class VirtualCameraMyscript : MonoBehaviour
{
    public float panSpeed = 20f;
    private Vector3 Start_pos;
    // Limits
    public Vector2 panLimit;
    public float minZ;
    public float maxZ;
    public CinemachineVirtualCamera CVR;


    void Start()
    {
        Start_pos = gameObject.GetComponent<Transform>().position;

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        if (Input.GetKey("d"))
        {
            pos.x += panSpeed * Time.deltaTime;
        }

        if (Input.GetKey("a"))
        {
            pos.x -= panSpeed * Time.deltaTime;
        }





        pos.z = Mathf.Clamp(pos.z, minZ, maxZ);

        // x stays within -panLimit.x to panLimit.x. z is clamped only, since no key moves it.
        pos.x = Mathf.Clamp(pos.x, -panLimit.x, panLimit.x);


        transform.position = pos;

        // The change is written straight into the lens field, 5 degrees per scrolled frame. From
        // 60 the lens can reach 15 at the low end and 65 at the high end.
        if (CVR.m_Lens.FieldOfView > 15 && Input.GetAxis("Mouse ScrollWheel") > 0)
            CVR.m_Lens.FieldOfView -= 5;

        if (CVR.m_Lens.FieldOfView < 65 && Input.GetAxis("Mouse ScrollWheel") < 0)
            CVR.m_Lens.FieldOfView += 5;
    }
}
