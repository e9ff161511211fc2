/*
 * Moves the wire through three consecutive steps on the shared GameSteps.GameManag counter. At 10
 * it dips into the HCL bottle if its cap is off, at 11 it goes into the test tube, and at 12
 * touching trash advances to 13. The counter moves at once, while the coroutines keep MouseTarget
 * off until each clip's wait ends. PlaySmokePS plays the smoke particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp3Wire : MonoBehaviour
{
    public GameSteps GameSteps;
    public GameObject HCL_CAP;
    public ParticleSystem Smoke_PS;
    MouseTarget2D MouseTarget;
    Animation anim;
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(GameSteps.GameManag == 10)
        {
            if(collision.collider.CompareTag("HCL"))
            {
                if (HCL_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    StartCoroutine(WireInHCL());
                    GameSteps.GameManag += 1;
                }
            }
        }
        if (GameSteps.GameManag == 11)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                
                StartCoroutine(WireInTestTube());
                GameSteps.GameManag += 1;
            }
        }
        if (GameSteps.GameManag == 12)
        {
            if (collision.collider.CompareTag("trash"))
            {
                GameSteps.GameManag += 1;
              
            }
        }
    }
    /// <summary>
    /// Dragging stays off for 2.2 s while the HCL clip plays.
    /// </summary>
    IEnumerator WireInHCL()
    {
        MouseTarget.enabled = false;
        transform.position = new Vector3(-0.333f, 1.3169f, 1.2055f);
        anim.Play("exp3Wire_HCL Anim");
        yield return new WaitForSeconds(2.2f);
        MouseTarget.enabled = true;
    }
    /// <summary>
    /// Dragging stays off for 6 s while the test tube clip plays.
    /// </summary>
    IEnumerator WireInTestTube()
    {
        MouseTarget.enabled = false;
        anim.Play("exp3Wire_TestTube Anim");
        yield return new WaitForSeconds(6f);
        MouseTarget.enabled = true;

    }
    void PlaySmokePS()
    {
        Smoke_PS.Play();
    }
}
