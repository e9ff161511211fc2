/*
 * Pours the silica mixture into the burette when the beaker touches a Burette-tagged collider at
 * step 8. It shows the burette liquid and empties the beaker over 7 seconds.
 */
using System.Collections;
using UnityEngine;

public class SilicBeakerScript : MonoBehaviour
{
    public GameObject Liquid;
    public ParticleSystem Water_PS;
    public GameObject BuretteLiquid;
    bool once = false;
    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning())
        {
            return;
        }
        if (ExperimentStepManager.Instance.At(8) && collision.collider.CompareTag("Burette"))
        {
            StartCoroutine(DropSilicLiquid());
        }
    }

    IEnumerator DropSilicLiquid()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("SilicBeakerBurette Anim");
        yield return new WaitForSeconds(1f);
        Water_PS.Play();
        yield return new WaitForSeconds(2f);
        BuretteLiquid.SetActive(true);
        Liquid.GetComponent<Animation>().Play("SilicBeakerLiquidUnFill Anim");
        yield return new WaitForSeconds(4f);
        GetComponent<MouseTarget2D>().enabled = true;
        // once limits EndStep to the first pour by this instance. Any later run replays the
        // effects without ending a step.
        if (!once)
        {
            once = true;
            ExperimentStepManager.Instance.EndStep();
        }
    }
}
