/*
 * Runs the NaCl dropper through two fill-and-empty rounds into the U-tube. With the NaCl cap off,
 * touching the NaCl bottle at step 5 or 7 fills the dropper and moves to step 6 or 8. Touching the
 * U-tube at step 6 or 8 empties the dropper, plays the next U-tube fill animation and moves to
 * step 7 or 9.
 */
using System.Collections;
using UnityEngine;

public class DropperScript_VoltaicCells : MonoBehaviour
{
    public ParticleSystem NaCl_PS;
    public GameObject NaCl_Liquid;
    public GameObject UTube;
    public TakeOff NaCl_CAP;
    public BoxCollider NaCl_CAP_Collider;
    
    /// <summary>
    /// Set once an UnFillDropper run has started the drip particles; cleared on each U-tube contact
    /// that starts a run.
    /// </summary>
    private bool once;
    
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("NaCl") && NaCl_CAP.iamoff)
        {
            if (ExperimentStepManager.Instance.At(5) || ExperimentStepManager.Instance.At(7))
            {
                StartCoroutine(FillDropper());
            }
        }
        if (collision.collider.CompareTag("UTube"))
        {
            if (ExperimentStepManager.Instance.At(6) || ExperimentStepManager.Instance.At(8))
            {
                once = false;
                StartCoroutine(UnFillDropper());
            }
        }
    }

    IEnumerator FillDropper()
    {
        NaCl_CAP_Collider.enabled = false;
        GetComponent<Animation>().Play("DropperFill Anim");
        yield return new WaitForSeconds(3f);
        // The step is read again after the wait; if it changed meanwhile, neither branch matches
        // and the step is left alone.
        if (ExperimentStepManager.Instance.At(5))
        {
            ExperimentStepManager.Instance.CurrentStep = 6;
        } else if (ExperimentStepManager.Instance.At(7))
        {
            ExperimentStepManager.Instance.CurrentStep = 8;
        }
        NaCl_CAP_Collider.enabled = true;
    }

    IEnumerator UnFillDropper()
    {
        // Dragging stays off while emptying, so the dropper is held at the tube; it is turned back
        // on after the U-tube animation.
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("DropperUnFill Anim");
        yield return new WaitForSeconds(1f);
        if (!once)
        {
            NaCl_PS.Play();
            once = true;
        }
        yield return new WaitForSeconds(1f);
        // Example: at step 6 the tube plays "UTube Fill 2" and the step becomes 7, ready for the
        // second fill at step 7.
        if (ExperimentStepManager.Instance.At(6))
        {
            UTube.GetComponent<Animation>().Play("UTube Fill 2");
            ExperimentStepManager.Instance.CurrentStep = 7;
        }
        else if (ExperimentStepManager.Instance.At(8))
        {
            UTube.GetComponent<Animation>().Play("UTube Fill 3");
            ExperimentStepManager.Instance.CurrentStep = 9;
        }
        yield return new WaitForSeconds(3f);
        NaCl_Liquid.SetActive(false);
        GetComponent<MouseTarget2D>().enabled = true;
    }
}
