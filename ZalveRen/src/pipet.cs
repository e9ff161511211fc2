/*
 * Moves a dropper through a shared step counter on collisions. At step 7, touching the acid with
 * its cap off plays the fill animation. At step 8, touching the test tube releases acid particles,
 * and after 4 s it hides the liquid and tints the tube orange. At step 10, touching the trash
 * advances the counter once more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pipet : MonoBehaviour
{
    public GameSteps GameSteps;
    public GameObject Liquid, TestTube, TestTube_Liquid,
        Acid1_CAP;

    public ParticleSystem Acid1_PS;

    private MouseTarget2D MouseTarget;
    private Animation anim;

    Vector3 FirstFramePosition = new Vector3(-0.587f, 1.3169f, 1.2055f);
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // This advances only if the cap's TakeOff reports iamoff; otherwise the touch is ignored
        // and the step stays 7.
        if (GameSteps.GameManag == 7 && collision.collider.CompareTag("Acid1"))
        {
            if (Acid1_CAP.GetComponent<TakeOff>().iamoff)
            {
                MouseTarget.enabled = false;
                transform.position = FirstFramePosition;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                anim.Play("Dropper_Acid Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }

        // Each check reads GameManag again, but a collider has one tag, so a single collision
        // advances at most one step.
        if (GameSteps.GameManag == 8 && collision.collider.CompareTag("TestTube"))
        {
            MouseTarget.enabled = false;
            // Places the dropper 0.15 units above the tube; MouseTarget stays off until
            // WaitSeconds turns it back on 4.3 s later.
            transform.position = TestTube.transform.position + new Vector3(0, 0.15f, 0);
            transform.rotation = Quaternion.Euler(0, 0, 0);
            Acid1_PS.Play();
            GameSteps.GameManag += 1;
            StartCoroutine(WaitSeconds());
        }

        if(GameSteps.GameManag == 10 && collision.collider.CompareTag("trash"))
        {
            GameSteps.GameManag += 1;
        }
    }

    private void OnDropperEnterAcid1()
    {
        Liquid.SetActive(true);
    }

    IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(4f);
        Liquid.SetActive(false);
        // Reading material gives this renderer its own instance, so only this tube turns orange at
        // half alpha.
        TestTube_Liquid.GetComponent<MeshRenderer>().material.color = new Color(1, 0.6f, 0f, 0.5f);
        yield return new WaitForSeconds(0.3f);
        MouseTarget.enabled = true;
    }
}
