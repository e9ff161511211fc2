using UnityEngine;

/// <summary>
/// Moves the step panel animations and tick marks as GameManag reaches certain values.
/// </summary>
public class StepsAnimationControlChroma : MonoBehaviour
{

    public GameSteps GM;
    public Animator anim;
    public Animator anim1;
    public GameObject Check1;
    public GameObject Check2;
    public GameObject Check3;
    public GameObject Check4;

    void Update()
    {

        // Runs every frame while the value matches, so the state is played again each frame.
        if (GM.GameManag == 2)
        {
            anim.Play("OneToTwo");

        }

        if (GM.GameManag == 5)
        {
            anim.Play("TwoToThree");

        }


        if (GM.GameManag == 6)
        {
            Check1.SetActive(true);
        }

        if (GM.GameManag == 7)
        {
            Check2.SetActive(true);
        }
        if (GM.GameManag == 9)
        {
            Check3.SetActive(true);

        }
        if (GM.GameManag == 10)
        {
            Check4.SetActive(true);

        }


        // At 10 the fourth tick and the ThreeToFour move happen together.
        if (GM.GameManag == 10)
        {
            anim.Play("ThreeToFour");

        }
        if (GM.GameManag == 12)
        {
            anim.Play("FourToFive");

        }



    }
}
