/*
 * Handles the dropper's two actions. At step 10, with the hexane cap off, touching a Hexane-tagged
 * collider draws liquid. At step 11, touching the burette empties it in. The second action ends by
 * raising StartLiquidFusion, which BuretteScript polls to begin its fusion stages.
 */
using System.Collections;
using UnityEngine;

public class DropperScript : MonoBehaviour
{
    public TakeOff Hexane_CAP;
    public GameObject DropperLiquid;
    public ParticleSystem HexaneLiquid_PS;
    public GameObject BuretteLiquidPart;
    /// <summary>
    /// Raised by the burette drop, then cleared and raised again by BuretteScript between fills.
    /// </summary>
    public bool StartLiquidFusion;

    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()) {
            return;
        }
        if (ExperimentStepManager.Instance.At(10)
            && Hexane_CAP.iamoff
            && collision.collider.CompareTag("Hexane"))
        {
            StartCoroutine(DropperGetLiquidBehaviour());
        } else if (ExperimentStepManager.Instance.At(11) && collision.collider.CompareTag("Burette"))
        {
            StartCoroutine(DropperPutLiquidIntoBuretteBehaviour());
        }
    }

    IEnumerator DropperGetLiquidBehaviour()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("DropperGetLiquid Anim");
        yield return new WaitForSeconds(3f);
        GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }

    IEnumerator DropperPutLiquidIntoBuretteBehaviour()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("DropperDropLiquid Anim");
        // 0.5 s until particles, 1.5 s until the liquid shows, then 5 s more: 7 seconds until the
        // step ends.
        yield return new WaitForSeconds(.5f);
        HexaneLiquid_PS.Play();
        yield return new WaitForSeconds(1.5f);
        BuretteLiquidPart.SetActive(true);
        // Dragging returns 5 seconds before the step ends, but the running-step guard still
        // ignores collisions until then.
        GetComponent<MouseTarget2D>().enabled = true;
        yield return new WaitForSeconds(5f);
        BuretteLiquidPart.SetActive(false);
        StartLiquidFusion = true;
        ExperimentStepManager.Instance.EndStep();
    }
}
