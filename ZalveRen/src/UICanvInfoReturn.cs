/*
 * Returns from the info view: DeAct turns on MainCam and MenuCanv and turns off InfoCam and
 * CanvInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class UICanvInfoReturn : MonoBehaviour
{
    public GameObject MainCam;

    public GameObject InfoCam;
    public GameObject CanvInfo;
    public GameObject MenuCanv;
    public void DeAct()
    {
        MainCam.SetActive(true);
        InfoCam.SetActive(false);
        CanvInfo.SetActive(false);
        MenuCanv.SetActive(true);
    }


    
}
