/*
 * Holds the multimeter side-view objects that the cotton script switches on. ShowMultimeter
 * enables the voltage animation after 3 seconds. The return path hides the return button and stops
 * the camera zoom. It then plays the image's return animation and, 1 second later, turns off the
 * multimeter camera and image.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class MultiMeterUTubeBehaviour_VoltaicCells : MonoBehaviour
{
    public CinemachineVirtualCamera PlayerCamera;
    public GameObject MultimeterCamera;
    public GameObject MultimeterImage;
    public RaiseVoltageScript_VoltaicCells RaiseVoltageScript;
    public GameObject ReturnButton;
    
    public IEnumerator ShowMultimeter()
    {
        yield return new WaitForSeconds(3f);
        RaiseVoltageScript.enabled = true;
    }
    
    public void ReturnFromMultiMeterSideViewFunc()
    {
        StartCoroutine(ReturnFromMultiMeterSideView());
    }
    
    public IEnumerator ReturnFromMultiMeterSideView()
    {
        ReturnButton.SetActive(false);
        PlayerCamera.GetComponent<CameraLerperScript_VoltaicCells>().enabled = false;
        MultimeterImage.GetComponent<Animation>().Play("MultiMeterRenderTextureReturn Anim");
        yield return new WaitForSeconds(1f);
        MultimeterCamera.SetActive(false);
        MultimeterImage.SetActive(false);
    }
}
