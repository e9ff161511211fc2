/*
 * Drives the borax steps through spoon collisions. Touching the borax on step 3 plays the scoop
 * animation and sets step 4. Touching the cup on step 4 plays the drop, starts the particles and
 * BalanceScript's second weighing, then ends the step at 5 and frees the cup. Every collision is
 * ignored while BalanceScript's first-weighing flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpoonScript : MonoBehaviour
{
    public GameObject BoraxSphere;
    public ParticleSystem Borax_PS;
    public BalanceScript BalanceScript;
    public GameObject Cup;
    public GameObject CupWeightCanvas;

    private void OnCollisionEnter(Collision collision)
    {
        if (BalanceScript.StartIncreaseValue)
            return;

        if (collision.collider.CompareTag("Borax"))
        {
            if(ExperimentStepManager.Instance.At(3))
            StartCoroutine(GetBorax());
        }
        if (collision.collider.CompareTag("Cup"))
        {
            // Running while a drop plays, so touching the cup again starts no second drop.
            if(ExperimentStepManager.Instance.At(4) && !ExperimentStepManager.Instance.IsCurrentStepRunning())
                
            StartCoroutine(DropBorax());
        }
    }

    IEnumerator GetBorax()
    {
        GetComponent<Animation>().Play("SpoonGetBorax Anim");
        yield return new WaitForSeconds(2f);
        // Set to 4 rather than incremented, so a second touch of the borax within the 2 s cannot
        // move past step 4.
        ExperimentStepManager.Instance.CurrentStep = 4;
    }

    IEnumerator DropBorax()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<Animation>().Play("SpoonDropBorax Anim");
        yield return new WaitForSeconds(2f);
        Borax_PS.Play();
        BalanceScript.StartIncreaseSecondValue = true;
        yield return new WaitForSeconds(6f);
        yield return new WaitForSeconds(1f);
        // EndStep is given 5, the step at which OvenScript opens the door. It comes after 7 s of
        // waiting that follow the start of the particles and the second weighing.
        ExperimentStepManager.Instance.EndStep(5);
        // The cup has been locked since CupScript snapped it onto the balance on step 0.
        Cup.GetComponent<MouseTarget2D>().enabled = true;

        CupWeightCanvas.SetActive(false);
        BalanceScript.ResetValues();
    }

    private void OnSpoonEnterBorax()
    {
        // Shows the borax sphere on the spoon, and OnSpoonDropBorax hides it again.
        BoraxSphere.SetActive(true);
    }

    private void OnSpoonDropBorax()
    {
        BoraxSphere.SetActive(false);
    }

}
