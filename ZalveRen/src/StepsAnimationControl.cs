/*
 * Each frame, plays the step-transition Animator state that matches GameSteps.GameManag values 4,
 * 6, 8, 12 or 13; any other value leaves the Animator untouched.
 */
using UnityEngine;

public class StepsAnimationControl : MonoBehaviour
{
    public GameSteps GM;
    public Animator anim;
    // Update is called once per frame
    void Update()
    {
        if (GM.GameManag == 4)
        {
            anim.Play("OneToTwo");
        }
        if (GM.GameManag == 6)
        {
            anim.Play("TwoToThree");
        }
        if (GM.GameManag == 8)
        {
            anim.Play("ThreeToFour");
        }
        if (GM.GameManag == 12)
        {
            anim.Play("FourToFive");
        }
        if (GM.GameManag == 13)
        {
            anim.Play("FiveToSix");
        }
    }
}
