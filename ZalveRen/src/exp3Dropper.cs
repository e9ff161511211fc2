/*
 * Runs the dropper's part of a longer experiment on the shared GameSteps.GameManag counter. Each
 * fill pairs a reagent tag with a step (7 NaOH, 18 HgIK, 25 NaCONO, 32 HCLO) and needs that
 * bottle's cap off. The following TestTube touch (8, 19, 26 or 33) pours through DropperPutLiquid,
 * and trash touches at 14, 20 and 27 advance the counter. Fills at 18 and 25 tint the dropper
 * liquid with Nesler_Mat, and the fill at 32 sets it back to LiquidMaterial. DropperPutLiquid
 * reads the counter again after its wait to choose a precipitate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp3Dropper : MonoBehaviour
{
    public GameSteps GameSteps;
    public Transform Dropper_TestTube_Positioner;
    public GameObject Liquid;
    public GameObject NaOH_CAP;
    public GameObject HglK_CAP;
    public GameObject NaCONO_CAP;
    public GameObject HCLO_CAP;

    public GameObject TestTube;
    public GameObject BrownPercipitate,YellowPercipitate;
    public GameObject TsetTubeLiquid;
    public Material LiquidMaterial;
    public Material Nesler_Mat;
 
    public ParticleSystem Acid_PS;

    MouseTarget2D MouseTarget;
    Animation anim;
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (GameSteps.GameManag == 7)
        {
            if (collision.collider.CompareTag("NaOH"))
            {
                if (NaOH_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    MouseTarget.enabled = false;
                    transform.position = new Vector3(-0.755f, 1.3169f, 1.2055f);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.Play("exp3Dropper_NaOH Anim");
                    StartCoroutine(DropperGetLiquid());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = true;
                }

            }
        }

        if (GameSteps.GameManag == 18)
        {
            if (collision.collider.CompareTag("HgIK"))
            {
                if (HglK_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    MouseTarget.enabled = false;
                    transform.position = new Vector3(-0.6485f, 1.3169f, 1.2055f);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.Play("exp3Dropper_HgIK Anim");
                    // Set before DropperGetLiquid shows the liquid 0.5 s later, so it appears
                    // already tinted.
                    Liquid.GetComponent<Renderer>().material = Nesler_Mat;
                    StartCoroutine(DropperGetLiquid());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = true;
                }

            }
        }
        if (GameSteps.GameManag == 25)
        {
            if (collision.collider.CompareTag("NaCONO"))
            {
                if (NaCONO_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    MouseTarget.enabled = false;
                    transform.position = new Vector3(-0.6485f, 1.3169f, 1.2055f);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.Play("exp3Dropper_NaCONO Anim");
                    Liquid.GetComponent<Renderer>().material = Nesler_Mat;
                    StartCoroutine(DropperGetLiquid());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = true;
                }

            }
        }
        if (GameSteps.GameManag == 32)
        {
            if (collision.collider.CompareTag("HCLO"))
            {
                if (HCLO_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    MouseTarget.enabled = false;
                    transform.position = new Vector3(-0.6485f, 1.3169f, 1.2055f);
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    anim.Play("exp3Dropper_HCLO Anim");
                    Liquid.GetComponent<Renderer>().material = LiquidMaterial;
                    StartCoroutine(DropperGetLiquid());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = true;
                }

            }
        }
        // One block serves all four pours. The counter it leaves behind (9, 20, 27 or 34) is what
        // DropperPutLiquid tests after its wait.
        if(GameSteps.GameManag == 8|| GameSteps.GameManag == 19 || GameSteps.GameManag == 26 || GameSteps.GameManag == 33)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = Dropper_TestTube_Positioner.position;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                GameSteps.GameManag++;
                StartCoroutine(DropperPutLiquid());
            }
        }
        // Step 14 comes after steps 10 to 13, which belong to the wire and test tube. Steps 20 and
        // 27 follow the brown and yellow results.
        if(GameSteps.GameManag == 14 || GameSteps.GameManag == 20 || GameSteps.GameManag == 27)
        {
            if(collision.collider.CompareTag("trash"))
            {
                GameSteps.GameManag ++;
            }
        }
    }

    /// <summary>
    /// Besides showing the liquid, this also re-enables MouseTarget after 0.5 s.
    /// </summary>
    IEnumerator DropperGetLiquid()
    {
        yield return new WaitForSeconds(0.5f);
        Liquid.SetActive(true);
        MouseTarget.enabled = true;
    }

    IEnumerator DropperPutLiquid()
    {

        Acid_PS.Play();
        Liquid.GetComponent<Animation>().Play("exp3Dropper_Liquid_Out Anim");
        yield return new WaitForSeconds(3f);
        // A TestTube touch at 19 sets the counter to 20, so after 3 s the tube liquid takes
        // Nesler_Mat and the brown precipitate shows. From 26 the counter becomes 27 and the
        // yellow one shows. Pours from 8 and 33 leave 9 and 34 and show neither. The counter is
        // read after the wait, so a step taken during those 3 s changes the branch.
        if(GameSteps.GameManag == 20)
        {
            TsetTubeLiquid.GetComponent<Renderer>().material = Nesler_Mat;
            BrownPercipitate.SetActive(true);
        }
        else if(GameSteps.GameManag == 27)
        {
            TsetTubeLiquid.GetComponent<Renderer>().material = Nesler_Mat;
            YellowPercipitate.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        Liquid.SetActive(false);
        MouseTarget.enabled = true;
    }

    IEnumerator DissolveWhitePercipitate()
    {
        Acid_PS.Play();
        Liquid.GetComponent<Animation>().Play("exp3Dropper_Liquid_Out Anim");
        yield return new WaitForSeconds(3f);
        Liquid.GetComponent<Renderer>().material = LiquidMaterial;
        TestTube.GetComponent<Animation>().Play("exp3TestTube_Mix Anim");
        Liquid.SetActive(false);
      

        MouseTarget.enabled = true;
        yield return new WaitForSeconds(1f);
      
    }
}
