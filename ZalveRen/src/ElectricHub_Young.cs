/*
 * Clicking the hub opens its camera and return button. The return button turns the camera off at
 * once and hides itself after a one-second fade.
 */
using System.Collections;
using UnityEngine;

public class ElectricHub_Young : MonoBehaviour
{
    public GameObject ElectricHubCamera;
    public GameObject ElectricHubReturnButton;

    void OnMouseDown()
    {
        // While the return button is still showing, including during its fade, clicks on the hub
        // are ignored.
        if (ElectricHubReturnButton.active)
            return;

        if (!ElectricHubSwitch_Young.can_interact)
            return;

        ElectricHubCamera.SetActive(true);
        ElectricHubReturnButton.SetActive(true);
    }

    public void OnElectricHubReturnButton()
    {
        StartCoroutine(Button());
        ElectricHubCamera.SetActive(false);
    }

    IEnumerator Button()
    {
        ElectricHubReturnButton.GetComponent<Animation>().Play("ElectricHub Fade Out");
        yield return new WaitForSeconds(1);
        ElectricHubReturnButton.SetActive(false);
    }
}
