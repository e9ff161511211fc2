/*
 * Drives the dropper through its part of a guided experiment, using the shared GameSteps.GameManag
 * counter as the state machine. OnCollisionEnter checks the counter and the tag of what was
 * touched. A matching pair snaps the dropper into place, plays a clip, starts a coroutine and
 * advances the counter by one. Filling needs the bottle's TakeOff to report its cap off, pouring
 * happens at the test tube, and touching trash also moves the step on. Steps 9 to 12 are handled
 * by the test tube, spoon and water bottle scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp2Dropper : MonoBehaviour
{
    public GameSteps GameSteps;
    public Transform Dropper_TestTube_Positioner;
    public GameObject Liquid;
    public GameObject NaOH_CAP;
    public GameObject  N4HCL_CAP;
    public GameObject NaCo3_CAP;
    public GameObject TestTube;
    public GameObject TestTube_precipitate;
    public ParticleSystem Acid_PS;

    /// <summary>
    /// Cached in Start. The pour coroutines leave it disabled until their clip ends, so the dropper
    /// cannot be dragged mid-pour.
    /// </summary>
    MouseTarget2D MouseTarget;
    Animation anim;
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }
    /// <summary>
    /// The checks are separate ifs that re-read the counter, so a block that advances it is seen by
    /// the blocks below. Each next block wants a different tag, so one collision moves at most one
    /// step.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (GameSteps.GameManag == 3)
        {
            if (collision.collider.CompareTag("NaOH"))
            {
                if (NaOH_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    MouseTarget.enabled = false;
                    // Fixed world position where the dropper sits for the NaOH fill clip.
                    transform.position = new Vector3(-0.587f, 1.3169f, 1.2055f);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.Play("exp2Dropper_NaOH Anim");
                    StartCoroutine(DropperGetLiquid());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = true;
                }

            }
        }

        // Step 4 follows the NaOH fill and step 14 the NaCo3 fill. Both pour through
        // DropperPutLiquid, which shows the precipitate.
        if(GameSteps.GameManag == 4 || GameSteps.GameManag == 14)
        {
            if(collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = TestTube.transform.position + new Vector3(0, 0.15f, 0);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                GameSteps.GameManag++;
                StartCoroutine(DropperPutLiquid());
            }
        }
        // Steps 5 and 15 come after a pour, and 8 and 18 after dissolving. For example, touching
        // trash at 18 moves the counter to 19.
        if(GameSteps.GameManag == 5 || GameSteps. GameManag == 8 || GameSteps.GameManag == 15 || GameSteps.GameManag == 18)
        {
            if(collision.collider.CompareTag("trash"))
            {
                GameSteps.GameManag ++;
            }
        }
        // Steps 6 and 16 refill from the N4HCL bottle. The next TestTube touch, at 7 or 17, then
        // dissolves the precipitate instead of making one.
        if(GameSteps.GameManag == 6 || GameSteps.GameManag == 16)
        {
            if (collision.collider.CompareTag("N4HCL"))
            {
                if (N4HCL_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    MouseTarget.enabled = false;
                    transform.position = new Vector3(-0.725f, 1.3169f, 1.2055f);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.Play("exp2Dropper_N4HCL Anim");
                    StartCoroutine(DropperGetLiquid());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = true;
                }

            }
        }
        if (GameSteps.GameManag == 7 || GameSteps.GameManag == 17)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = Dropper_TestTube_Positioner.position;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                GameSteps.GameManag++;
                StartCoroutine(DissolveWhitePercipitate());
            }
        }

        // Step 13 comes right after the test tube is cleared and refilled by other scripts at
        // steps 9 to 12.
        if (GameSteps.GameManag == 13)
        {
            bool Collsisionflag = collision.collider.CompareTag("NaCo3");
            bool Caporff = NaCo3_CAP.GetComponent<TakeOff>().iamoff;

            if (Collsisionflag == true && Caporff == true)
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(-0.865f, 1.3169f, 1.2055f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                anim.Play("exp2Dropper_NaCo3 Anim");
                StartCoroutine(DropperGetLiquid());
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }

        }
    }

    /// <summary>
    /// Shows the liquid inside the dropper 0.5 s after the fill clip starts.
    /// </summary>
    IEnumerator DropperGetLiquid()
    {
        yield return new WaitForSeconds(0.5f);
        Liquid.SetActive(true);
    }

    IEnumerator DropperPutLiquid()
    {
       
        Acid_PS.Play();
         Liquid.GetComponent<Animation>().Play("exp2Dropper_Liquid_Out Anim");
        yield return new WaitForSeconds(3f);

       
            // Shown only after the 3 s pour, so the precipitate appears once the liquid has gone
            // in.
            TestTube_precipitate.SetActive(true);

       yield return new WaitForSeconds(0.3f);
       Liquid.SetActive(false);

        MouseTarget.enabled = true;
    }

    /// <summary>
    /// Re-enables dragging after 3 s but hides the precipitate 1 s later, while the mix clip plays.
    /// </summary>
    IEnumerator DissolveWhitePercipitate()
    {
        Acid_PS.Play();
        Liquid.GetComponent<Animation>().Play("exp2Dropper_Liquid_Out Anim");
        yield return new WaitForSeconds(3f);
        TestTube.GetComponent<Animation>().Play("exp2TestTube_Mix Anim");
        Liquid.SetActive(false);
      

        MouseTarget.enabled = true;
        yield return new WaitForSeconds(1f);
        TestTube_precipitate.SetActive(false);

    }
}
