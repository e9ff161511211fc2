/*
 * Opens the power-supply close-up when the supply is clicked, and closes it again through
 * PowerSupplyReturn. Clicks are ignored once the experiment step is 2 or higher, while the
 * resistance camera is active, or while the return coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerSupplyScript_LawWeston : MonoBehaviour
{
    [Header("PowerSupply Camera")]
    public GameObject PowerSupplyCamera;
    public GameObject ResistanceCamera;
    [Header("UI")]
    public GameObject ReturnButton;
    public BoxCollider PowerSupplyColliderRadioButton;

    bool CanEnter = true;

    private void OnMouseDown()
    {
        if (ExperimentStepManager.Instance.CurrentStep >= 2)
        {
            return;
        }
        if (CanEnter && !ResistanceCamera.active)
        {
            PowerSupplyCamera.SetActive(true);
            ReturnButton.SetActive(true);
        }
    }

    public void PowerSupplyReturn()
    {
        // Disabling both colliders blocks later clicks on the supply and its dial; nothing here
        // enables them again.
        GetComponent<BoxCollider>().enabled = false;
        PowerSupplyColliderRadioButton.enabled = false;
        StartCoroutine(ReturnBehaviour());
    }

    IEnumerator ReturnBehaviour()
    {
        // CanEnter stays false until the 1.5-second close animation wait ends.
        CanEnter = false;
        PowerSupplyCamera.SetActive(false);
        ReturnButton.GetComponent<Animation>().Play("PowerSupplyBackButton Close_Weston");
        yield return new WaitForSeconds(1.5f);
        ReturnButton.SetActive(false);
        CanEnter = true;
    }
}
