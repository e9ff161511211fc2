/*
 * Handles the U-tube. Placing it on the positioner at step 4 plays its fill animation and moves to
 * step 5. Once State is Down, clicks toggle the tube up and down, and None blocks clicks during
 * each 1-second animation. Lifting sets the multimeter target to 0 at once, and lowering restores
 * 120.3 after the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UTubeScript_VolataicCells : MonoBehaviour
{
    public UTubeState State;
    public RaiseVoltageScript_VoltaicCells VoltageScript;

    private void OnMouseDown()
    {
        // While State is None, clicks are ignored; the cotton script sets Down once both ends are
        // plugged.
        if (State != UTubeState.None)
        {
            if (State == UTubeState.Down)
            {
                StartCoroutine(PlaceUp());
            }
            else
            {
                StartCoroutine(PlaceDown());
            }
        }
    }

    IEnumerator PlaceUp()
    {
        State = UTubeState.None;
        GetComponent<Animation>().Play("UTubePlaceUp");
        VoltageScript.To = 0;
        yield return new WaitForSeconds(1f);
        State = UTubeState.Up;
    }

    IEnumerator PlaceDown()
    {
        State = UTubeState.None;
        GetComponent<Animation>().Play("UTubePlaceDown");
        yield return new WaitForSeconds(1f);
        VoltageScript.To = 120.3f;
        State = UTubeState.Down;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("UTubePositioner") && ExperimentStepManager.Instance.At(4))
        {
            StartCoroutine(FillUTube());
        }
    }

    IEnumerator FillUTube()
    {
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("UTube Fill");
        yield return new WaitForSeconds(1.5f);
        ExperimentStepManager.Instance.CurrentStep = 5;
    }
}
