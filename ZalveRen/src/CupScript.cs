/*
 * Moves the experiment on when the dragged cup touches the balance or the oven. On step 0 or step
 * 11, a balance hit snaps the cup onto it, advances the step and sets the BalanceScript flag for
 * the first or third weighing. On step 6, an oven hit snaps the cup inside and closes the door.
 * After 4 s it shows the control panel camera and advances to step 7, where ControlPanelScript
 * accepts a start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CupScript : MonoBehaviour
{
    public Transform CupBalanceTransform;
    public Transform CupOvenTransform;
    public Animation OvenDoorAnim;
    public GameObject ControlPanelCamera;
    public BalanceScript BalanceScript;
    public GameObject CupCanvas;


    private void OnCollisionEnter(Collision collision)
    {

        if (collision.collider.CompareTag("Balance"))
        {
            if(ExperimentStepManager.Instance.At(0))
            {
                // Dragging is turned off so the cup stays at the snapped position. SpoonScript and
                // OvenScript turn it back on at later steps.
                GetComponent<MouseTarget2D>().enabled = false;
                transform.position = CupBalanceTransform.position;

                ExperimentStepManager.Instance.CurrentStep++;

                CupCanvas.SetActive(true);
                BalanceScript.StartIncreaseValue = true;

            }
        }

        if(collision.collider.CompareTag("Oven"))
        {
            if(ExperimentStepManager.Instance.At(6))
            {
                GetComponent<MouseTarget2D>().enabled = false;
                transform.position = CupOvenTransform.position;
                StartCoroutine(PutCupOnOven());
            }
        }
       // A separate check on the same tag. Step 0 has already moved to 1 above, so one collision
       // cannot trigger both weighings.
       if (collision.collider.CompareTag("Balance"))
        {
            if(ExperimentStepManager.Instance.At(11))
            {
                GetComponent<MouseTarget2D>().enabled = false;
                transform.position = CupBalanceTransform.position;

                ExperimentStepManager.Instance.CurrentStep++;

                CupCanvas.SetActive(true);
                BalanceScript.StartIncreaseThirdValue = true;
                
            }
        }

    }

    IEnumerator PutCupOnOven()
    {
        yield return new WaitForSeconds(1f);
        OvenDoorAnim.Play("OvenDoorClose Anim");
        yield return new WaitForSeconds(3f);
        ControlPanelCamera.SetActive(true);
        ExperimentStepManager.Instance.CurrentStep++;
    }
}
