/*
 * Pours water into the silica beaker at step 7 when this beaker is dragged onto a
 * SilicBeaker-tagged collider. The handler begins the step, locks both beakers and plays the pour
 * animation. DropWaterBehviour then fills and mixes the silica beaker and ends that step.
 */
using System.Collections;
using UnityEngine;

public class WaterBeakerScript : MonoBehaviour
{
    public ParticleSystem WaterParticleSystem;
    public GameObject SilicBeakerLiquid;
    public GameObject SilicBeaker;

    public MouseTarget2D SilicBeakerMT;

    private MouseTarget2D MT;

    void Start()
    {
        MT = GetComponent<MouseTarget2D>();        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning())
        {
            return;
        }
        // Only contacts made while the user is dragging this beaker count.
        if (!MT.IsDragged())
        {
            return;
        }
        if (ExperimentStepManager.Instance.At(7) && collision.collider.CompareTag("SilicBeaker"))
        {            
            ExperimentStepManager.Instance.BeginStep();
            GetComponent<MouseTarget2D>().enabled = false;
            GetComponent<Animation>().Play("HexaneAnim");
            SilicBeakerMT.enabled = false;            
        }        
    }

    IEnumerator DropWaterBehviour()
    {
        WaterParticleSystem.Play();
        yield return new WaitForSeconds(2f);
        SilicBeakerLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        GetComponent<MouseTarget2D>().enabled = true;
        yield return new WaitForSeconds(.5f);
        SilicBeaker.GetComponent<Animation>().Play("SilicBeakerMix Anim");
        // 2 + 2 + 0.5 + 4.5 = 9 seconds from the particles to the step end. The silica beaker
        // stays locked for all of it.
        yield return new WaitForSeconds(4.5f);
        SilicBeakerMT.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
}
