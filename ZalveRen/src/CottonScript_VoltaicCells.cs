/*
 * Plugs one end of the U-tube with cotton: the right piece at step 9, the left at step 10. A
 * contact moves the step on at once and plays the fill animation. It then hides and disables the
 * dragged cotton and shows the matching child cotton. Once the step reaches 11, it also zooms the
 * camera, opens the multimeter view, lowers the U-tube and sets step 12.
 */
using System.Collections;
using UnityEngine;

public class CottonScript_VoltaicCells : MonoBehaviour
{
    public CottonPos cottonPos;
    public GameObject UTube;
    public GameObject RightChildCotton;
    public GameObject LeftChildCotton;
    public MultiMeterUTubeBehaviour_VoltaicCells multiMeterUTubeBehaviour_VoltaicCells;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("UTube"))
        {
            // && binds tighter than ||, so this reads (step 9 and right cotton) or (step 10 and
            // left cotton).
            if (ExperimentStepManager.Instance.At(9) && cottonPos == CottonPos.Right || ExperimentStepManager.Instance.At(10) && cottonPos == CottonPos.Left)
            {
                // Advancing before the animation makes any further contact by this cotton fail the
                // check above; right moves 9 to 10, left moves 10 to 11.
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(CloseUTube());
            }
        }
    }

    IEnumerator CloseUTube()
    {
        switch (cottonPos) {
            case CottonPos.Right:
                GetComponent<Animation>().Play("RightCottonFillUTube Anim");
                break;
            case CottonPos.Left:
                 GetComponent<Animation>().Play("LeftCottonFillUTube Anim");
                 break;
        }
        yield return new WaitForSeconds(1f);
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponentInChildren<MeshRenderer>().enabled = false;
        GetComponent<OutLineManagerS>().enabled = false;
        GetComponent<CursorIcon>().enabled = false;
        switch (cottonPos) {
            case CottonPos.Right:
                RightChildCotton.SetActive(true);
                break;
            case CottonPos.Left:
                 LeftChildCotton.SetActive(true);
                break;
        }
        
        // Checked after the 1-second wait, so it is true once both ends are plugged and the step
        // stands at 11.
        if (ExperimentStepManager.Instance.At(11))
        {
            yield return new WaitForSeconds(2f);
            multiMeterUTubeBehaviour_VoltaicCells.PlayerCamera.GetComponent<CameraLerperScript_VoltaicCells>().enabled = true;
            yield return new WaitForSeconds(1f);
            multiMeterUTubeBehaviour_VoltaicCells.MultimeterCamera.SetActive(true);
            multiMeterUTubeBehaviour_VoltaicCells.MultimeterImage.SetActive(true);
            multiMeterUTubeBehaviour_VoltaicCells.ReturnButton.SetActive(true);
            StartCoroutine(multiMeterUTubeBehaviour_VoltaicCells.ShowMultimeter());
            UTube.GetComponent<Animation>().Play("UTubePlacement");
            yield return new WaitForSeconds(2f);
            // Down lets clicks on the U-tube lift and lower it through UTubeScript_VolataicCells.
            UTube.GetComponent<UTubeScript_VolataicCells>().State = UTubeState.Down;
            ExperimentStepManager.Instance.CurrentStep = 12;
        }
    }
}
