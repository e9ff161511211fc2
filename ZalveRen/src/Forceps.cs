/*
 * Drives the forceps through the zinc steps. Touching the zinc plate at steps 0, 2, 8 or 10 picks
 * up a stone, touching the test tube at steps 1 or 3 drops it there, and touching an uncapped
 * beaker at steps 9 or 11 drops it into the beaker. Each action wraps a fixed wait between
 * BeginStep and EndStep. The pick and drop handler methods swap the held stone for a falling copy,
 * and the per-step flags decide which resting stones appear once it has fallen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Forceps : MonoBehaviour
{
    public GameObject ZnStone;
    public GameObject FallingZnStone;
    public GameObject FallingZnStoneBeaker;

    public GameObject TestTubeZincStone1;
    public GameObject TestTubeZincStone2;
    public GameObject BeakerZincStone1;
    public GameObject BeakerZincStone2;
    public TakeOffForced BeakerCAP;

    public ParticleSystem BeakerBubbles_PS;
    public GameObject BeakerBoiling_Liquid;
    public GameObject BeakerSmoke;
    private Animation anim;

    /// <summary>
    /// The drop coroutines set these from the current step number, and the falls read them to
    /// choose which resting stones to show. Nothing in this class clears them, so they stay true
    /// for the rest of the run.
    /// </summary>
    bool FirstStone;
    bool SecondStone;
    bool FirstStoneBeaker;
    bool SecondStoneBeaker;
    void Start()
    {
        anim = GetComponent<Animation>();
    }
    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning())
        {
            return;
        }
        // The step groups don't overlap, so one contact starts at most one coroutine.
        if (ExperimentStepManager.Instance.At(0) || ExperimentStepManager.Instance.At(2)
            || ExperimentStepManager.Instance.At(8) || ExperimentStepManager.Instance.At(10))
        {
            if (collision.collider.CompareTag("ZnPlate"))
            {
                StartCoroutine(GetZincSone());
            }
        }
        if (ExperimentStepManager.Instance.At(1) || ExperimentStepManager.Instance.At(3))
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                StartCoroutine(DropZincSone());
            }
        }

        if(ExperimentStepManager.Instance.At(9) || ExperimentStepManager.Instance.At(11))
        {
            if (collision.collider.CompareTag("Beaker") && BeakerCAP.iamoff)
            {
                StartCoroutine(DropZincSoneBeaker());
            }
        }

    }
    IEnumerator DropZincSoneBeaker()
    {
        ExperimentStepManager.Instance.BeginStep();
        anim.Play("ForcepsDropBeaker Anim");
        // Step 9 marks the first beaker stone and step 11 the second; any other step leaves both
        // flags unchanged.
        if (ExperimentStepManager.Instance.CurrentStep == 9)
        {
            FirstStoneBeaker = true;
        }
        if (ExperimentStepManager.Instance.CurrentStep == 11)
        {

            SecondStoneBeaker = true;
        }
        yield return new WaitForSeconds(3);
        ExperimentStepManager.Instance.EndStep();
    }
    IEnumerator GetZincSone()
    {
        ExperimentStepManager.Instance.BeginStep();
        anim.Play("ForcepsPick Anim");
        yield return new WaitForSeconds(5);
        ExperimentStepManager.Instance.EndStep();
    }
    IEnumerator DropZincSone()
    {
        ExperimentStepManager.Instance.BeginStep();
        if (ExperimentStepManager.Instance.CurrentStep == 1)
        {
            FirstStone = true;
        }
        if (ExperimentStepManager.Instance.CurrentStep == 3)
        {

            SecondStone = true;
        }
        anim.Play("ForcepsDrop Anim");
        yield return new WaitForSeconds(3.5f);
        ExperimentStepManager.Instance.EndStep();

    }

    void OnForcepsPick()
    {
        ZnStone.SetActive(true);
    }
    void OnForcepsDrop()
    {
        // Hides the held stone and shows the falling copy, which WaitSeconeds hides again 3
        // seconds later.
        ZnStone.SetActive(false);
        FallingZnStone.SetActive(true);
        StartCoroutine(WaitSeconeds());
    }
    void OnForcepsBeakerDrop()
    {
        ZnStone.SetActive(false);
        FallingZnStoneBeaker.SetActive(true);
        StartCoroutine(WaitSeconedsBeakerDrop());
    }

    IEnumerator WaitSeconeds()
    {
        yield return new WaitForSeconds(3);
        FallingZnStone.SetActive(false);
        // Shows each resting stone whose flag is set: after the step-1 drop only the first, after
        // the step-3 drop both.
        TestTubeZincStone1.SetActive(FirstStone);
        TestTubeZincStone2.SetActive(SecondStone);
    }
    IEnumerator WaitSeconedsBeakerDrop()
    {
        yield return new WaitForSeconds(3);
        FallingZnStoneBeaker.SetActive(false);
        BeakerZincStone1.SetActive(FirstStoneBeaker);
        BeakerZincStone2.SetActive(SecondStoneBeaker);
        // The reaction plays only once the second beaker stone has landed: bubbles after 2
        // seconds, set to loop, boiling liquid a second later and smoke a second after that.
        if (SecondStoneBeaker)
        {
            yield return new WaitForSeconds(2);
            BeakerBubbles_PS.Play();
            BeakerBubbles_PS.loop = true;
            yield return new WaitForSeconds(1);
            BeakerBoiling_Liquid.SetActive(true);
            yield return new WaitForSeconds(1);
            BeakerSmoke.SetActive(true);
            yield return new WaitForSeconds(1);
        }
    }
}
