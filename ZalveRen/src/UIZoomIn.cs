/*
 * While the pointer is held on this element, narrows the field of view of the experiment's virtual
 * camera by ZoomSpeed degrees per second, down to no less than 15.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Cinemachine;
public class UIZoomIn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{ 
    public float ZoomSpeed = 10f;
    bool GoZoomIn = false;
    public void OnPointerDown(PointerEventData data)
    {
        GoZoomIn = true;
    }
    public void OnPointerUp(PointerEventData data)
    {
        GoZoomIn = false;
    }

    private void Update()
    {
        if (GoZoomIn)
        {
            ZoomIn();
        }
    }

    private void ZoomIn()
    {
       
            CinemachineVirtualCamera vcam =  ExperimentStepManager.Instance.VirtualCamera;
            vcam.m_Lens.FieldOfView -= ZoomSpeed * Time.deltaTime;
        // The upper bound is the current value, so only the floor of 15 applies. For example, at
        // 16 degrees with a speed of 10 and a 0.2 s frame, 16 − 2 = 14 is clamped to 15.
        vcam.m_Lens.FieldOfView = Mathf.Clamp(vcam.m_Lens.FieldOfView, 15f, vcam.m_Lens.FieldOfView);
    }
}
