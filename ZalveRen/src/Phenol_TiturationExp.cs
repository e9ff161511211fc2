/*
 * Adds phenol to the beaker in the titration experiment. This happens when the dropper touches a
 * Breaker-tagged collider at step 6 while no step is running. The coroutine plays the dropper
 * animation and particles, then the beaker mix animation. After 6.5 seconds it ends the step and
 * enables dragging of the beaker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Phenol_TiturationExp : MonoBehaviour
{
    public GameObject Beaker;
    public ParticleSystem Phenol_PS;

    private Animation Anim;
    private MouseTarget2D MT;

    private void Start()
    {
        Anim = GetComponent<Animation>();
        MT = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.CurrentState == ExperimentStepManager.ExperimentStepState.Running) { return; }
        if (collision.collider.CompareTag("Breaker") && ExperimentStepManager.Instance.At(6))
        {
            StartCoroutine(FillBeakerWithPhenol());
        }
    }

    IEnumerator FillBeakerWithPhenol()
    {
        ExperimentStepManager.Instance.BeginStep();
        Anim.Play("Dropper Phenol");
        Phenol_PS.Play();
        yield return new WaitForSeconds(2.5f);
        Beaker.GetComponent<Animation>().Play("SilicBeakerMix Anim");
        yield return new WaitForSeconds(4);
        ExperimentStepManager.Instance.EndStep();
        Beaker.GetComponent<MouseTarget2D>().enabled = true;
    }
}
