/*
 * Adds water. At steps 2, 13, 21 and 29, touching the test tube plays the pouring animation and
 * advances the step. OnWaterDrop starts the drop particles and a timed sequence that fills and
 * mixes the tube.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp5WaterBottle : MonoBehaviour
{
    public GameSteps GameSteps;

    public ParticleSystem WaterDrop_PS;

    public GameObject WaterLiquid;
    public GameObject TestTube;
    public GameObject TestTubeSaltSphere;

    Animation anim;
    MouseTarget2D MouseTarget;
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (GameSteps.GameManag == 2 || GameSteps.GameManag == 13 || GameSteps.GameManag == 21 || GameSteps.GameManag == 29)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                anim.Play("exp5Water_TestTube Anim");
                GameSteps.GameManag++;
                MouseTarget.enabled = true;
            }
        }
    }

    void OnWaterDrop()
    {
        WaterDrop_PS.Play();
        StartCoroutine(WaitSeconds());
    }

    /// <summary>
    /// Water shows in the tube 2.5 s after the drops start, and the mix animation plays 2 s after
    /// that.
    /// </summary>
    IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(2.5f);
        WaterLiquid.SetActive(true);
        yield return new WaitForSeconds(2);
        TestTube.GetComponent<Animation>().Play("exp5TestTube_Mix Anim");
        yield return new WaitForSeconds(1);
    }
}
