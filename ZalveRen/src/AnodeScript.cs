/*
 * Puts the anode into the water pool at step 0. The coroutine plays the 4-second anode animation
 * between BeginStep and EndStep, then swaps the animated anode and wire for the reference ones.
 */
using System.Collections;
using UnityEngine;

public class AnodeScript : MonoBehaviour
{
    public GameObject AnodeWire;
    public GameObject AnodeReferenceObject;
    public GameObject AnodeReferenceWire;
    private void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()){ return; }
        if (ExperimentStepManager.Instance.At(0) && collision.collider.CompareTag("WaterPool"))
        {
            StartCoroutine(PutAnodeInWaterPool());
        }
    }

    IEnumerator PutAnodeInWaterPool()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<Animation>().Play("Anode Anim");
        yield return new WaitForSeconds(4f);
        AnodeReferenceObject.SetActive(true);
        AnodeReferenceWire.SetActive(true);
        ExperimentStepManager.Instance.EndStep();
        AnodeWire.SetActive(false);
        // Deactivating this object stops its coroutines, so anything placed after this line would
        // never run.
        gameObject.SetActive(false);
    }
}
