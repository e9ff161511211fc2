/*
 * Places a test tube under the burette when it touches a Reference-tagged collider. One tube per
 * step: right at 12, middle at 13, left at 14, each only after BuretteScript raises its Put flag.
 * The same script sits on every tube and tells them apart by GameObject name. Placement sets this
 * instance's InPlace flag, which BuretteScript reads, and unpauses the valve so it can be clicked
 * open.
 */
using System.Collections;
using UnityEngine;

public class TestTubeScript : MonoBehaviour
{
    public BuretteScript BuretteScript;
    public ValveScript ValveScript;

    public GameObject ValveObject;

    public bool RightTestTubeInPlace;
    public bool MiddleTestTubeInPlace;
    public bool LeftTestTubeInPlace;


    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Reference"))
        {
            if (ExperimentStepManager.Instance.At(12) && BuretteScript.PutRightTestTube && name == "TestTubeRight")
            {
                StartCoroutine(PositionTestTubeRight());
            }
            if (ExperimentStepManager.Instance.At(13) && BuretteScript.PutMiddleTestTube && name == "TestTubeMiddle")
            {
                StartCoroutine(PositionTestTubeMiddle());
            }
            // The name is compared exactly as written, so the left tube's object must be named
            // TestTubLeft.
            if (ExperimentStepManager.Instance.At(14) && BuretteScript.PutLeftTestTube && name == "TestTubLeft")
            {
                StartCoroutine(PositionTestTubeLeft());
            }
        }

    }

    IEnumerator PositionTestTubeRight()
    {
        GetComponent<MouseTarget2D>().enabled = false;
        // 0.1 s delay, then 2 s of animation before the tube counts as placed.
        yield return new WaitForSeconds(.1f);
        GetComponent<Animation>().Play("RightTestTube");

        yield return new WaitForSeconds(2f);
        RightTestTubeInPlace = true;
        ValveScript.Paused = false;
    }

    IEnumerator PositionTestTubeMiddle()
    {
        GetComponent<MouseTarget2D>().enabled = false;
        yield return new WaitForSeconds(.1f);
        GetComponent<Animation>().Play("MiddleTestTube");

        yield return new WaitForSeconds(2f);
        MiddleTestTubeInPlace = true;
        ValveScript.Paused = false;
    }

    IEnumerator PositionTestTubeLeft()
    {
        GetComponent<MouseTarget2D>().enabled = false;
        yield return new WaitForSeconds(.1f);
        GetComponent<Animation>().Play("LeftTestTube");

        yield return new WaitForSeconds(2f);
        LeftTestTubeInPlace = true;
        ValveScript.Paused = false;
    }
}
