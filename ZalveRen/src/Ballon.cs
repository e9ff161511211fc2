/*
 * When the balloon touches a beaker whose cap is off, at step 12 with no step running, it hides
 * itself and starts the beaker's Animator. Eleven seconds later it swaps the beaker placeholder
 * for the inflated balloon and ends the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ballon : MonoBehaviour
{
    public TakeOffForced BeakerCAP;
    public GameObject Beaker;
    public GameObject BeakerHere;
    public GameObject AirBallon;
    public GameObject Self;
    public CursorIcon Cursor;
    void OnCollisionEnter(Collision collision)
    {
        if(ExperimentStepManager.Instance.IsCurrentStepRunning())
        {
            return;
        }
        if (ExperimentStepManager.Instance.At(12) && collision.collider.CompareTag("Beaker") && BeakerCAP.iamoff)
        {
            StartCoroutine(BallonExpansion());
        }
    }
    IEnumerator BallonExpansion()
    {
        ExperimentStepManager.Instance.BeginStep();
        Cursor.OnMouseExit();
        // Turning off the collider keeps further contacts from starting this coroutine a second
        // time.
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;  
        Beaker.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(11);
        BeakerHere.SetActive(false);
        AirBallon.SetActive(true);
        ExperimentStepManager.Instance.EndStep();
    }
}
