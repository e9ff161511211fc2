/*
 * Drives the dropper's steps in a multi-step experiment, gated by the shared step number
 * GameSteps.GameManag. At steps 7, 15, 23 and 31 it fills from the NH4, NaOH, NaHP or NaCo3 bottle
 * once that cap is off, marks which precipitate to show and advances. At the next step, touching
 * the test tube snaps the dropper into place and runs DropperPutLiquid, which fills the tube and
 * swaps the salt for the precipitate. Touching the trash then advances once more. The two flags
 * carry the chosen precipitate from the filling collision to the pouring coroutine.
 */
using UnityEngine;

public class exp5Dropper : MonoBehaviour
{
    public GameSteps GameSteps;

    public Transform Dropper_TestTube_Positioner;
    public GameObject Liquid;
    public GameObject NH4_CAP;
    public GameObject NaOH_CAP;
    public GameObject NaHP_CAP;
    public GameObject NaCo3_CAP;
    
    public GameObject TestTube;
    public GameObject TestTubeLiquid;
    public GameObject SaltSphere;
    public GameObject WhiteGelatinousPercipitate;
    public GameObject WhiteNormalPercipitate;

    public ParticleSystem Acid_PS;

    /// <summary>
    /// Turned off while the dropper moves on its own, and turned back on when the coroutines
    /// finish.
    /// </summary>
    MouseTarget2D MouseTarget;

    Animation anim;

    bool ShowWhiteGelatinousPericepitate;
    bool ShowWhiteNormalPericepitate;

    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (GameSteps.GameManag == 7)
        {
            // The cap's TakeOff.iamoff must be true before the dropper can fill.
            if (collision.collider.CompareTag("NH4") && NH4_CAP.GetComponent<TakeOff>().iamoff)
            {
                ShowWhiteGelatinousPericepitate = true;

                MouseTarget.enabled = false;
                anim.Play("exp5Dropper_NH4 Anim");
                StartCoroutine(DropperGetLiquid());

                // Advancing from 7 to 8 does not trigger the test-tube check below in the same
                // call, because that check needs a collider tagged TestTube.
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }

        // Each of these steps directly follows one of the four filling steps.
        if (GameSteps.GameManag == 8 || GameSteps.GameManag == 16 || GameSteps.GameManag == 24 || GameSteps.GameManag == 32)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                GameSteps.GameManag++;
                transform.position = Dropper_TestTube_Positioner.position;

                StartCoroutine(DropperPutLiquid());
            }
        }

        // Step 33, after the last pour, has no trash check here.
        if (GameSteps.GameManag == 9 || GameSteps.GameManag == 17 || GameSteps.GameManag == 25)
        {
            if (collision.collider.CompareTag("trash"))
            {
                GameSteps.GameManag++;
            }
        }

        if (GameSteps.GameManag == 15)
        {
            if (collision.collider.CompareTag("NaOH") && NaOH_CAP.GetComponent<TakeOff>().iamoff)
            {
                ShowWhiteNormalPericepitate = true;

                MouseTarget.enabled = false;
                anim.Play("exp5Dropper_NaOH Anim");
                StartCoroutine(DropperGetLiquid());

                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }

        if (GameSteps.GameManag == 23)
        {
            if (collision.collider.CompareTag("NaHP") && NaHP_CAP.GetComponent<TakeOff>().iamoff)
            {
                // NaHP gives the gelatinous precipitate, as NH4 does. NaOH and NaCo3 give the
                // normal one.
                ShowWhiteGelatinousPericepitate = true;

                MouseTarget.enabled = false;
                anim.Play("exp5Dropper_NaHP Anim");
                StartCoroutine(DropperGetLiquid());

                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }

        if (GameSteps.GameManag == 31)
        {
            if (collision.collider.CompareTag("NaCo3") && NaCo3_CAP.GetComponent<TakeOff>().iamoff)
            {
                ShowWhiteNormalPericepitate = true;

                MouseTarget.enabled = false;
                anim.Play("exp5Dropper_NaCo3 Anim");
                StartCoroutine(DropperGetLiquid());

                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }
    }
    System.Collections.IEnumerator DropperGetLiquid()
    {
        // The liquid appears 0.6 s after the fill animation starts.
        yield return new WaitForSeconds(0.6f);
        Liquid.SetActive(true);
        MouseTarget.enabled = true;
    }


    System.Collections.IEnumerator DropperPutLiquid()
    {
        Acid_PS.Play();
        Liquid.GetComponent<Animation>().Play("exp5Dropper_Liquid_Out Anim");

        // Timeline: liquid enters the tube at 1 s, the precipitate appears at 3 s, and the dropper
        // empties and control returns at 3.3 s.
        yield return new WaitForSeconds(1);

        //After Putting
        TestTubeLiquid.SetActive(true);


        yield return new WaitForSeconds(2);

        // The gelatinous flag is checked first. Each flag is cleared once used, so a round shows
        // nothing unless its fill set one.
        if (ShowWhiteGelatinousPericepitate)
        {
            SaltSphere.SetActive(false);
            WhiteGelatinousPercipitate.SetActive(true);
            ShowWhiteGelatinousPericepitate = false;

        }
        else if (ShowWhiteNormalPericepitate)
        {
            SaltSphere.SetActive(false);
            WhiteNormalPercipitate.SetActive(true);
            ShowWhiteNormalPericepitate = false;
        }

        yield return new WaitForSeconds(0.3f);
        Liquid.SetActive(false);

        MouseTarget.enabled = true;

    }

    /// <summary>
    /// Pours, then after 3 s plays the test-tube mix animation, empties the dropper and restores
    /// control.
    /// </summary>
    System.Collections.IEnumerator DissolveWhitePercipitate()
    {
        Acid_PS.Play();
        Liquid.GetComponent<Animation>().Play("exp5Dropper_Liquid_Out Anim");

        yield return new WaitForSeconds(3);

        TestTube.GetComponent<Animation>().Play("exp5TestTube_Mix Anim");

        Liquid.SetActive(false);

        MouseTarget.enabled = true;


        yield return new WaitForSeconds(1);
    }
}
