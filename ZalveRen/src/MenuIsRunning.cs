/*
 * Switches between a menu state and a camera-control state. DisableCameras shows both canvases and
 * turns off one script on each camera object, and EnableCameras reverses both. Start must run
 * first because it caches those scripts, and any camera left unassigned is skipped.
 */
using UnityEngine;

public class MenuIsRunning : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject VirtualCamera;
    public GameObject FirstCanvus;
    public GameObject SecondCanvus;
    MonoBehaviour CameraSimple;
    MonoBehaviour VirtualCameraMyscript;

    void Start()
    {
        if (MainCamera != null)
        {
            // GetComponent returns the first MonoBehaviour on the object, so the component order
            // on that object decides which script gets toggled.
            CameraSimple = MainCamera.GetComponent<MonoBehaviour>();
        }
        if (VirtualCamera != null)
        {
            VirtualCameraMyscript = VirtualCamera.GetComponent<MonoBehaviour>();
        }
    }

    public void DisableCameras()
    {

        FirstCanvus.SetActive(true);
        SecondCanvus.SetActive(true);
        if (CameraSimple != null)
        {
            CameraSimple.enabled = false;
        }
        if (VirtualCameraMyscript != null)
        {
            VirtualCameraMyscript.enabled = false;
        }
    }
    public void EnableCameras()
    {

        FirstCanvus.SetActive(false);
        SecondCanvus.SetActive(false);
        if (CameraSimple != null)
        {
            CameraSimple.enabled = true;
        }
        if (VirtualCameraMyscript != null)
        {
            VirtualCameraMyscript.enabled = true;
        }
    }
}
