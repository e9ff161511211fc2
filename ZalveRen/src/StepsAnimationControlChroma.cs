/*
 * Polls ExperimentStepManager.CurrentStep every frame and reacts to exact values. Steps 2, 5, 10
 * and 12 play the next panel transition on anim. Steps 6, 7, 9 and 10 activate tick marks one to
 * four.
 */
using UnityEngine;

/// <summary>
/// Moves the step panel animations and tick marks as the experiment's step reaches certain values.
/// </summary>
public class StepsAnimationControlChroma : MonoBehaviour
{

    public Animator anim;
    public Animator anim1;
    public GameObject Check1;
    public GameObject Check2;
    public GameObject Check3;
    public GameObject Check4;

    void Update()
    {

        if (ExperimentStepManager.Instance.CurrentStep == 2)
        {
            anim.Play("OneToTwo");

        }

        if (ExperimentStepManager.Instance.CurrentStep == 5)
        {
            anim.Play("TwoToThree");

        }


        // Nothing here hides a tick again, so each stays visible after its step has passed.
        if (ExperimentStepManager.Instance.CurrentStep == 6)
        {
            Check1.SetActive(true);
        }

        if (ExperimentStepManager.Instance.CurrentStep == 7)
        {
            Check2.SetActive(true);
        }
        if (ExperimentStepManager.Instance.CurrentStep == 9)
        {
            Check3.SetActive(true);

        }
        if (ExperimentStepManager.Instance.CurrentStep == 10)
        {
            Check4.SetActive(true);

        }


        // Step 10 both shows the fourth tick and plays ThreeToFour.
        if (ExperimentStepManager.Instance.CurrentStep == 10)
        {
            anim.Play("ThreeToFour");

        }
        if (ExperimentStepManager.Instance.CurrentStep == 12)
        {
            anim.Play("FourToFive");

        }



    }
}
