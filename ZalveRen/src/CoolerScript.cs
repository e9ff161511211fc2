/*
 * Runs the cooling step. Clicking the cooler on step 9 plays its open animation and, after 2 s,
 * moves to step 10, where the cup touching it starts Cooling. Cooling brackets its timeline with
 * BeginStep and EndStep and snaps the cup into the cooler. It also sets StartTimer so that Update
 * counts the on-screen timer down over the same 20 s the coroutine waits.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CoolerScript : MonoBehaviour
{
    public GameObject Cup;
    public Transform CupCoolerTransfrom;
    public GameObject CoolerTimerCanvas;
    public TMP_Text CoolerTimerText;
    /// <summary>
    /// Seconds left on the cooler display. It starts at 20 to match the 20 s wait in Cooling.
    /// </summary>
    float Seconds = 20;
    bool StartTimer = false;

   
    void Update()
    {
        if (StartTimer)
        {
            Seconds -= Time.deltaTime;
            int Sec = (int)Seconds;
            // The fraction is dropped and single digits are padded, so 9.7 s left shows 00:09.
            CoolerTimerText.text = (Sec > 9) ? "00:"+ Sec.ToString() : "00:0" + Sec.ToString();
        }
    }

    private void OnMouseDown()
    {
        if (ExperimentStepManager.Instance.At(9))
            StartCoroutine(OpenCooler()); 
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Only a collision with the cup during step 10, while no cooling runs, starts cooling.
        if (collision.collider.CompareTag("Cup"))
        {
            if(ExperimentStepManager.Instance.At(10) && !ExperimentStepManager.Instance.IsCurrentStepRunning())
            StartCoroutine(Cooling());
        }
    }

    IEnumerator OpenCooler()
    {
        GetComponent<Animation>().Play("CoolerOpen Anim");
        yield return new WaitForSeconds(2f);
        // Set, not incremented, so a second click within the 2 s cannot skip the cooling step.
        ExperimentStepManager.Instance.CurrentStep = 10;
    }
    IEnumerator Cooling()
    {
        ExperimentStepManager.Instance.BeginStep();
        // Dragging is turned off while the cup sits in the cooler and turned back on only after
        // the lid reopens.
        Cup.GetComponent<MouseTarget2D>().enabled = false;
        Cup.transform.position = CupCoolerTransfrom.position;
        CoolerTimerCanvas.SetActive(true);
        yield return new WaitForSeconds(1f);
        GetComponent<Animation>().Play("CoolerClose Anim");
        yield return new WaitForSeconds(2f);
        StartTimer = true;
        yield return new WaitForSeconds(20f);
        StartTimer = false;
        GetComponent<Animation>().Play("CoolerOpen Anim");
        yield return new WaitForSeconds(2f);
        Cup.GetComponent<MouseTarget2D>().enabled = true;
        GetComponent<Animation>().Play("CoolerClose Anim");
        yield return new WaitForSeconds(2f);
        CoolerTimerCanvas.SetActive(false);
        ExperimentStepManager.Instance.EndStep();
    }
}
