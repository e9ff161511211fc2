/*
 * Handles clicks on the oven. On step 5 it opens the door and, after 2 s, advances to step 6,
 * where CupScript accepts the cup. On step 8, once ControlPanelScript reports Finished, it opens
 * the door, frees the cup for dragging, closes the door and advances to step 9, where CoolerScript
 * takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OvenScript : MonoBehaviour
{ 
    public Animation DoorAnim;
    public GameObject Cup;
    public ControlPanelScript ControlPanel;
    private void OnMouseDown()
    {
        if(ExperimentStepManager.Instance.At(5))
        {
            // The collider is off while the door animates, so a second click starts nothing.
            // OpenDoor turns it back on, but GetCupOutFromOven leaves it off.
            GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(OpenDoor());
        }
        if(ExperimentStepManager.Instance.At(8))
        {
            //After the timer finished the player can get the cup from the oven
            if(ControlPanel.Finished == true)
            {
                GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(GetCupOutFromOven());
            }
        }     
    }
    IEnumerator OpenDoor()
    {
        DoorAnim.Play("OvenDoor");
        yield return new WaitForSeconds(2f);
        ExperimentStepManager.Instance.CurrentStep++;
        GetComponent<BoxCollider>().enabled = true;
    }
    IEnumerator GetCupOutFromOven()
    {
        DoorAnim.Play("OvenDoor");
        yield return new WaitForSeconds(2f);
        Cup.GetComponent<MouseTarget2D>().enabled = true;
        DoorAnim.Play("OvenDoorClose Anim");
        yield return new WaitForSeconds(2f);
        ExperimentStepManager.Instance.CurrentStep++;
    }
}
