/*
 * Pours sand into the burette, filling the bottom layer at step 6 or the top layer at step 9. The
 * collision handler only begins the step, disables dragging and plays the plate animation.
 * DropSandBehviour plays the matching particles, shows the layer and ends that step.
 */
using System.Collections;
using UnityEngine;

public class SandPlateScript : MonoBehaviour
{
    public ParticleSystem SandParticleSystemBottom;
    public ParticleSystem SandParticleSystemTop;

    public GameObject BuretteSandPartBottom;
    public GameObject BuretteSandPartTop;

    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()) {
            return;
        }
        if (ExperimentStepManager.Instance.At(6) || ExperimentStepManager.Instance.At(9))
        {
            if (collision.collider.CompareTag("Burette"))
            {
                ExperimentStepManager.Instance.BeginStep();
                GetComponent<MouseTarget2D>().enabled = false;
                GetComponent<Animation>().Play("SandPlateBurette Anim");
            }
        }
    }

    IEnumerator DropSandBehviour()
    {
        // Step 6 takes 2.5 + 2 = 4.5 seconds and step 9 takes 1.5 + 2 = 3.5 seconds before
        // EndStep.
        if (ExperimentStepManager.Instance.At(6))
        {
            SandParticleSystemBottom.Play();
            yield return new WaitForSeconds(2.5f);
            BuretteSandPartBottom.SetActive(true);
        }
        else if (ExperimentStepManager.Instance.At(9))
        {
            SandParticleSystemTop.Play();
            yield return new WaitForSeconds(1.5f);
            BuretteSandPartTop.SetActive(true);
        }
        yield return new WaitForSeconds(2f);
        ExperimentStepManager.Instance.EndStep();
        GetComponent<MouseTarget2D>().enabled = true;

    }

}
