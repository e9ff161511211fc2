/*
 * While the pointer is held on this element, widens the field of view of the experiment's virtual
 * camera by ZoomSpeed degrees per second, up to no more than 65.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Cinemachine;
public class UIZoomOut : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{ 
    public float ZoomSpeed = 10f;
 
     bool GoZoomOut=false;

        public void OnPointerDown(PointerEventData data)
  {
            GoZoomOut= true;
  }

  public void OnPointerUp(PointerEventData data)
  {
            GoZoomOut= false;
  }

  private void Update()
  {
        if (GoZoomOut)
        {
            ZoomOut();
        }
  }

  private void ZoomOut()
  {
       
            CinemachineVirtualCamera vcam =  ExperimentStepManager.Instance.VirtualCamera;
            vcam.m_Lens.FieldOfView += ZoomSpeed * Time.deltaTime;
        // The lower bound is the current value, so only the ceiling of 65 applies. For example, at
        // 64 degrees with a speed of 10 and a 0.2 s frame, 64 + 2 = 66 is clamped to 65.
        vcam.m_Lens.FieldOfView = Mathf.Clamp(vcam.m_Lens.FieldOfView, vcam.m_Lens.FieldOfView, 65f);
    }
}
