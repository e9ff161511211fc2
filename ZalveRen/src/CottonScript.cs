/*
 * Drops cotton into the burette when this object touches a Burette-tagged collider at step 5. The
 * cotton part inside is shown after a 2 second animation.
 */
using System.Collections;
using UnityEngine;

public class CottonScript : MonoBehaviour
{
    public BuretteScript BuretteScript;

    public GameObject CottonPart;


    void Start()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        // Contacts are ignored while any step runs, so a second touch cannot start a second drop.
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()) {
            return;
        }
        if (ExperimentStepManager.Instance.At(5) && collision.collider.CompareTag("Burette"))
        {
            StartCoroutine(CottonDropIntoBurette());
        }
    }

    IEnumerator CottonDropIntoBurette()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("CottonBurette Anim");
        yield return new WaitForSeconds(2f);
        CottonPart.SetActive(true);
        ExperimentStepManager.Instance.EndStep();
        GetComponent<MouseTarget2D>().enabled = true;

    }
}
