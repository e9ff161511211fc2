using UnityEngine;

/// <summary>
/// Orbits the camera around Target while the mouse is dragged. SetStopCameraControls(true) freezes it;
/// ResetCameraViewBeforeModelSwap brings the view back to its start pose over ResetTime, and
/// GetISCurrentlyReset is true until it is there.
/// </summary>
public class OrbitCameraControls : MonoBehaviour
{
    public Transform Target;
    public float RotationSpeed = 3f;
    public float ResetTime = 0.3f;

    private bool StopCameraControls;
    private bool IsCurrentlyReset;
    private float ResetStartTime;
    private Vector3 StartPosition, ResetFromPosition;
    private Quaternion StartRotation, ResetFromRotation;

    void Start()
    {
        StartPosition = transform.position;
        StartRotation = transform.rotation;
    }

    void Update()
    {
        if (IsCurrentlyReset)
        {
            float t = (Time.time - ResetStartTime) / ResetTime;
            if (t >= 1f)
            {
                transform.SetPositionAndRotation(StartPosition, StartRotation);
                IsCurrentlyReset = false;
                return;
            }
            transform.position = Vector3.Lerp(ResetFromPosition, StartPosition, t);
            transform.rotation = Quaternion.Lerp(ResetFromRotation, StartRotation, t);
            return;
        }

        if (StopCameraControls || !Input.GetMouseButton(0))
        {
            return;
        }

        Vector3 pivot = Target != null ? Target.position : Vector3.zero;
        transform.RotateAround(pivot, Vector3.up, Input.GetAxis("Mouse X") * RotationSpeed);
        transform.RotateAround(pivot, transform.right, -Input.GetAxis("Mouse Y") * RotationSpeed);
    }

    public void SetStopCameraControls(bool stop)
    {
        StopCameraControls = stop;
    }

    public void ResetCameraViewBeforeModelSwap()
    {
        // Already at the start pose: nothing to wait for.
        if (transform.position == StartPosition && transform.rotation == StartRotation)
        {
            return;
        }
        ResetFromPosition = transform.position;
        ResetFromRotation = transform.rotation;
        ResetStartTime = Time.time;
        IsCurrentlyReset = true;
    }

    public bool GetISCurrentlyReset()
    {
        return IsCurrentlyReset;
    }
}
