/*
 * Puts the cathode into the water pool at step 1. The coroutine plays the 4-second cathode
 * animation between BeginStep and EndStep, then swaps the animated cathode and wire for the
 * reference ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CathodeScript : MonoBehaviour
{
    public GameObject CathodeWire;
    public GameObject CathodeReferenceObject;
    public GameObject CathodeReferenceWire;
    private void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()){ return; }
        if (ExperimentStepManager.Instance.At(1) && collision.collider.CompareTag("WaterPool"))
        {
            StartCoroutine(PutCathodeInWaterPool());
        }
    }

    IEnumerator PutCathodeInWaterPool()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<Animation>().Play("Cathode Anim");
        yield return new WaitForSeconds(4f);
        CathodeReferenceObject.SetActive(true);
        CathodeReferenceWire.SetActive(true);
        ExperimentStepManager.Instance.EndStep();
        CathodeWire.SetActive(false);
        // Deactivating this object stops its coroutines, so this must stay last or the lines after
        // it would not run.
        gameObject.SetActive(false);
    }
}
