/*
 * Attaches an alligator clip to its rod. When the clip touches the matching rod at the matching
 * step, it plays the clip animation and then moves the shared ExperimentStepManager step forward.
 * The black clip needs the CopperRode-tagged collider at step 2 and then sets step 3. The red clip
 * needs ZincRode at step 3 and then sets step 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AlligatorClip_VolaticCells : MonoBehaviour
{
    public AlligatorClipType AlligatorClipType;

    private void OnCollisionEnter(Collision collision)
    {
        var ClipTag = (AlligatorClipType == AlligatorClipType.RedClip) ? "ZincRode" : "CopperRode";
        var ClipStep = (AlligatorClipType == AlligatorClipType.RedClip) ? 3 : 2;
        if (collision.collider.CompareTag(ClipTag) && ExperimentStepManager.Instance.CurrentStep == ClipStep)
        {
            StartCoroutine(ClipAlligatorClip());
        }
    }

    IEnumerator ClipAlligatorClip()
    {
        // Turning off dragging keeps MouseTarget2D from moving the clip, or snapping it back,
        // while the animation plays.
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play((AlligatorClipType == AlligatorClipType.RedClip) ? "RedClip Anim_VoltaicCells" : "BlackClip Anim_VoltaicCells");
        yield return new WaitForSeconds(2.5f);
        if (AlligatorClipType == AlligatorClipType.BlackClip)
        {
            ExperimentStepManager.Instance.CurrentStep = 3;
        }
        else if(AlligatorClipType == AlligatorClipType.RedClip)
        {
            ExperimentStepManager.Instance.CurrentStep = 4;
        }
    }
}
