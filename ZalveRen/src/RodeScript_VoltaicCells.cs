/*
 * Immerses a rod in its solution at its step. The copper rod in CuSo4-tagged liquid at step 0
 * moves to step 1; the zinc rod in ZnSo4 at step 1 moves to step 2. Dragging is turned off before
 * the 2-second animation and is not turned back on here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RodeScript_VoltaicCells : MonoBehaviour
{
    public RodeType RodeType;

    private void OnCollisionEnter(Collision collision)
    {
        var Chemical = RodeType == RodeType.Copper ? "CuSo4" : "ZnSo4";
        var ImmersionStep = RodeType == RodeType.Copper ? 0 : 1;
        if(collision.collider.CompareTag(Chemical) && ExperimentStepManager.Instance.CurrentStep == ImmersionStep)
        {
            StartCoroutine(RodeImmersion());
        }
    }

    IEnumerator RodeImmersion()
    {
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play(RodeType == RodeType.Copper ? "CopperRodeImmersion Anim" : "ZincRodeImmersion Anim");
        yield return new WaitForSeconds(2f);
        if (RodeType == RodeType.Copper)
        {
            ExperimentStepManager.Instance.CurrentStep = 1;
        }
        else if(RodeType == RodeType.Zinc)
        {
            ExperimentStepManager.Instance.CurrentStep = 2;
        }
    }
}
