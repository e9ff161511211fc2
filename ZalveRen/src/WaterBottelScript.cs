/*
 * Fills the beaker at step 0 when the bottle touches a Beaker-tagged collider, and the step lasts
 * the 6 second pour animation. OnWaterDrop starts the water particles and shows the beaker liquid.
 */
using System.Collections;
using UnityEngine;

public class WaterBottelScript : MonoBehaviour
{
    public ParticleSystem Water_PS;
    public GameObject BeakerLiquid;

    bool once = false;
    Animation anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()) {
            return;
        }
        if (collision.collider.CompareTag("Beaker") && ExperimentStepManager.Instance.At(0))
        {
            StartCoroutine(FillBeaker());
        }
    }
    IEnumerator FillBeaker()
    {
        ExperimentStepManager.Instance.BeginStep();
        anim.Play("WaterBeaker Anim");      
        // The step ends on this timer alone, whether or not OnWaterDrop has been called.
        yield return new WaitForSeconds(6f);
        ExperimentStepManager.Instance.EndStep();
    }

    private void OnWaterDrop()
    {
        Water_PS.Play();
        BeakerLiquid.SetActive(true);

    }

}
