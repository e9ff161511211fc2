/*
 * Carries the pipette through the shared step sequence. At steps 5, 7, 9, 13, 15, 21 and 23 it
 * takes up a reagent by touching its bottle, and at the step after each it releases into a Breaker
 * or tube. A pickup needs the bottle's TakeOff.iamoff set; it snaps the pipette to a fixed
 * position, shows a panel and turns off MouseTarget2D and OutLineManager until AnimEvent restores
 * them. Releases at 6, 8, 10, 14 and 16 also start a 30-second timer that enables glow components
 * if the counter has not moved on. AnimEvent1 to AnimEvent4 clear the panels and drive
 * liquid-level clips in other containers.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PippetteScript : MonoBehaviour
{
    public GameSteps GS;
    public Animator animr;
    public Animator anim222222;
    public Vector3 newpos;
    public Vector3 newpos2;
    public Vector3 newpos3;
    public Vector3 newpos4;
    public Vector3 newpos5;
    public Animation anim;
    public Animation anim2;
    public Animation anim3;
    public Animation anim4;
    /// <summary>
    /// Taken from this GameObject in Start; both stay off from a pickup until AnimEvent turns them
    /// back on.
    /// </summary>
    MouseTarget2D MT;
    OutLineManager OLM;


    public GameObject gob;
    public GameObject gob1;
    public GameObject gob11;

    public GameObject gob2;

    public GameObject gob3;
    public GameObject gob33;
    public GameObject gob4;
    public GameObject gob44;
    public GameObject gob5;
    public GameObject gob55;
    public GameObject gob6;
    public GameObject gob66;

    public GameObject yesUI1;
    public GameObject yesUI2;
    public GameObject yesUI3;
    public GameObject yesUI4;

    public TMP_InputField InputField1;
    public TMP_InputField InputField3;
    public TMP_InputField InputField4;
    public TMP_InputField InputField5;
    public TMP_InputField InputField6;

    public int waterCount;
    public int tubeCount;
    public int tubeCount1;
    /// <summary>
    /// Counts Ethanol95 pickups: the first shows gob4, and every later one shows gob5.
    /// </summary>
    private int UIManager1;

    public ParticleSystem HSO;
    public ParticleSystem HSO1;
    public ParticleSystem HSO2;

    public TakeOff HSOmeoff;
    public TakeOff DistilledWmeoff;
    public TakeOff Ethanol95meoff;
    public TakeOff EmptyBottlemeoff;

    public GlowVfx glowscript;
    public GlowVfx glowscript1;
    public GlowVfx glowscript2;
    public GlowVfx glowscript3;
    public GlowVfx glowscript4;
    public GlowVfx glowscript5;

    void Start()
    {
        MT = GetComponent<MouseTarget2D>();
        OLM = GetComponent<OutLineManager>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // The blocks run in sequence, so a pickup that moves the counter from 5 to 6 also enters
        // the step-6 block in the same call. That block starts its timer even though the HSO tag
        // fails the Breaker test. The same happens for 7 to 8, 9 to 10, 13 to 14 and 15 to 16.
        if (GS.GameManag == 5)
        {
            if (collision.collider.CompareTag("HSO"))
            {
                // An HSO contact while the bottle's iamoff is false changes nothing, and the
                // counter stays at 5.
                if (HSOmeoff.iamoff == true)
                {
                    transform.position = newpos;
                    gob.SetActive(true);
                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        if (GS.GameManag == 6)
        {
            // The timer starts before the tag test, so every collision at step 6 starts another
            // Wait; each one checks for step 7 after 30 seconds.
            StartCoroutine(Wait());
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("PipetteAnim1");
                HSO.Play();
                GS.GameManag += 1;
                yesUI1.SetActive(true);
            }
        }

        if (GS.GameManag == 7)
        {
            if (collision.collider.CompareTag("DistilledW"))
            {
                if (DistilledWmeoff.iamoff == true)
                {
                    transform.position = newpos3;
                    gob3.SetActive(true);
                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        if (GS.GameManag == 8)
        {
            StartCoroutine(Wait1());
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("PipetteAnim1");
                HSO.Play();
                GS.GameManag += 1;
                yesUI2.SetActive(true);
            }
        }

        if (GS.GameManag == 9)
        {
            if (collision.collider.CompareTag("Ethanol95"))
            {
                // Steps 9, 13 and 15 repeat the same Ethanol95 pickup. If step 9 is the first, it
                // shows gob4 and moves UIManager1 to 1, so steps 13 and 15 show gob5.
                if (Ethanol95meoff.iamoff == true)
                {
                    transform.position = newpos4;

                    if (UIManager1 == 0)
                    {
                        gob4.SetActive(true);
                        UIManager1++;
                    }
                    else if (UIManager1 == 1)
                    {
                        gob5.SetActive(true);
                    }
                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        if (GS.GameManag == 10)
        {
            StartCoroutine(Wait2());
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("PipetteAnim1");
                HSO.Play();
                GS.GameManag += 1;
                yesUI3.SetActive(true);
            }
        }

        if (GS.GameManag == 13)
        {
            if (collision.collider.CompareTag("Ethanol95"))
            {
                if (Ethanol95meoff.iamoff == true)
                {
                    transform.position = newpos4;
                    if (UIManager1 == 0)
                    {
                        gob4.SetActive(true);
                        UIManager1++;
                    }
                    else if (UIManager1 == 1)
                    {
                        gob5.SetActive(true);
                    }
                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        // Steps 14 and 22 both release into Tube1 with PipetteAnim4 and HSO1; steps 16 and 24
        // release into Tube2 with PipetteAnim5 and HSO2.
        if (GS.GameManag == 14)
        {
            StartCoroutine(Wait3());

            if (collision.collider.CompareTag("Tube1"))
            {
                anim.Play("PipetteAnim4");
                HSO1.Play();
                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 15)
        {
            if (collision.collider.CompareTag("Ethanol95"))
            {
                if (Ethanol95meoff.iamoff == true)
                {
                    transform.position = newpos4;
                    if (UIManager1 == 0)
                    {
                        gob4.SetActive(true);
                        UIManager1++;
                    }
                    else if (UIManager1 == 1)
                    {
                        gob5.SetActive(true);
                    }

                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        if (GS.GameManag == 16)
        {
            StartCoroutine(Wait4());
            if (collision.collider.CompareTag("Tube2"))
            {
                anim.Play("PipetteAnim5");
                HSO2.Play();
                GS.GameManag += 1;
                yesUI4.SetActive(true);

            }
        }


        // Steps 21 and 23 repeat the EmptyBottle pickup, snapping to newpos5 and showing gob6 each
        // time.
        if (GS.GameManag == 21)
        {
            if (collision.collider.CompareTag("EmptyBottle"))
            {
                if (EmptyBottlemeoff.iamoff == true)
                {
                    transform.position = newpos5;
                    gob6.SetActive(true);
                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        if (GS.GameManag == 22)
        {
            if (collision.collider.CompareTag("Tube1"))
            {
                anim.Play("PipetteAnim4");
                HSO1.Play();
                GS.GameManag += 1;

            }
        }

        if (GS.GameManag == 23)
        {
            if (collision.collider.CompareTag("EmptyBottle"))
            {
                if (EmptyBottlemeoff.iamoff == true)
                {
                    transform.position = newpos5;
                    gob6.SetActive(true);
                    MT.enabled = false;
                    OLM.enabled = false;
                    GS.GameManag += 1;
                }
            }
        }

        if (GS.GameManag == 24)
        {
            if (collision.collider.CompareTag("Tube2"))
            {
                anim.Play("PipetteAnim5");
                HSO2.Play();
                GS.GameManag += 1;
                // This last Tube2 release takes the counter to 25 and sets the StartAnim and
                // stepOn triggers on the two Animators.
                anim222222.SetTrigger("StartAnim");
                animr.SetTrigger("stepOn");
            }
        }
    }
    /// <summary>
    /// Ends a release by moving the pipette to newpos2 and turning MT and OLM back on, undoing what
    /// each pickup turned off.
    /// </summary>
    public void AnimEvent()
    {
        transform.position = newpos2;
        MT.enabled = true;
        OLM.enabled = true;
    }
    /// <summary>
    /// Hides every pickup panel pair and clears all five input fields at once, whichever panel was
    /// shown.
    /// </summary>
    public void AnimEvent1()
    {
        gob11.SetActive(false);
        gob1.SetActive(false);
        InputField1.text = "";
        gob33.SetActive(false);
        gob3.SetActive(false);
        InputField3.text = "";
        gob44.SetActive(false);
        gob4.SetActive(false);
        InputField4.text = "";
        gob55.SetActive(false);
        gob5.SetActive(false);
        InputField5.text = "";
        gob66.SetActive(false);
        gob6.SetActive(false);
        InputField6.text = "";
    }

    public void AnimEvent2()
    {

        // waterCount picks the clip. At 0 it shows gob2 and plays LiquidAim, and at 1 it plays
        // LiquidAim1. At 2 it plays LiquidAim2 and no longer increments, so later calls replay
        // LiquidAim2.
        if (waterCount == 0)
        {
            gob2.SetActive(true);
            anim2.Play("LiquidAim");
            waterCount += 1;
        }

        else if (waterCount == 1)
        {
            anim2.Play("LiquidAim1");
            waterCount += 1;
        }

        else if (waterCount == 2)
        {
            anim2.Play("LiquidAim2");
        }


    }
    public void AnimEvent3()
    {

        // On the first call this plays TubeLiqAnim on anim3, and on every later call
        // TubeLiqColorAim. AnimEvent4 follows the same pattern for anim4 using tubeCount1.
        if (tubeCount == 0)
        {
            anim3.Play("TubeLiqAnim");
            tubeCount += 1;
        }

        else if (tubeCount == 1)
        {
            anim3.Play("TubeLiqColorAim");
        }



    }
    public void AnimEvent4()
    {

        if (tubeCount1 == 0)
        {
            anim4.Play("TubeLiqAnim");
            tubeCount1 += 1;
        }

        else if (tubeCount1 == 1)
        {
            anim4.Play("TubeLiqColorAim");
        }

    }
    /// <summary>
    /// Each Wait checks the step after its release: Wait for 7, Wait1 for 9, Wait2 for 11, Wait3
    /// for 15 and Wait4 for 17. If the counter has already moved past that step, nothing is
    /// enabled.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 7)
        {
            glowscript.enabled = true;
            glowscript1.enabled = true;

        }
    }
    /// <summary>
    /// Wait1 and Wait3 enable the same pair, glowscript and glowscript2, at steps 9 and 15
    /// respectively.
    /// </summary>
    IEnumerator Wait1()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 9)
        {
            glowscript.enabled = true;
            glowscript2.enabled = true;

        }
    }
    IEnumerator Wait2()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 11)
        {
            glowscript3.enabled = true;


        }
    }
    IEnumerator Wait3()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 15)
        {
            glowscript.enabled = true;
            glowscript2.enabled = true;

        }
    }
    IEnumerator Wait4()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 17)
        {
            glowscript4.enabled = true;
            glowscript5.enabled = true;

        }
    }

 }
