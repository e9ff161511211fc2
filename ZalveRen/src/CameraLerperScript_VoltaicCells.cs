/*
 * While enabled, eases the Cinemachine camera's field of view toward 50 every frame, at a rate
 * scaled by frame time.
 */
using UnityEngine;

public class CameraLerperScript_VoltaicCells : MonoBehaviour
{
    private void Update()
    {
        GetComponent<Cinemachine.CinemachineVirtualCamera> ().m_Lens.FieldOfView = Mathf.Lerp (GetComponent<Cinemachine.CinemachineVirtualCamera> ().m_Lens.FieldOfView, 50f, Time.deltaTime * 3f);
    }
}
