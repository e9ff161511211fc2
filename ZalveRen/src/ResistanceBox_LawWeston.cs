/*
 * Opens the resistance-box close-up on click unless the power-supply camera is active, and hides
 * the resistance value UI while it is open. ResistanceBoxReturnBehaviour blocks re-entry and
 * starts the close coroutine. After a one-second wait, that coroutine shows the value UI again,
 * hides the return button and allows clicks once more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResistanceBox_LawWeston : MonoBehaviour
{
    [Header("ResistanceBoxCamera")]
    public GameObject ResistanceBoxCamera;
    public GameObject PowerSupplyCamera;
    public ExpManager_LawWeston ExpManager;

    [Header("UI")]
    public GameObject ResistanceBoxReturnButton;
    public GameObject ResistanceValueUI;

    bool CanEnter = true;

    private void OnMouseDown()
    {
        if (CanEnter && !PowerSupplyCamera.active)
        {
            ResistanceValueUI.SetActive(false);
            ResistanceBoxCamera.SetActive(true);
            ResistanceBoxReturnButton.SetActive(true);
        }
    }

    public void ResistanceBoxReturnBehaviour()
    {
        CanEnter = false;
        StartCoroutine(ReturnBahaviour());
    }

    IEnumerator ReturnBahaviour()
    {
        // The step moves forward only from step 2, and only once a resistance above zero is set,
        // so returning with no resistance leaves the step unchanged.
        if (ExperimentStepManager.Instance.At(2) && ExpManager.Resistance > 0)
        {
            ExperimentStepManager.Instance.CurrentStep++;
        }

        ResistanceBoxCamera.SetActive(false);
        ResistanceBoxReturnButton.GetComponent<Animation>().Play("PowerSupplyBackButton Close_Weston");
        yield return new WaitForSeconds(1f);
        ResistanceValueUI.SetActive(true);
        ResistanceBoxReturnButton.SetActive(false);
        CanEnter = true;
    }
}
