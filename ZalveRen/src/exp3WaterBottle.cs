/*
 * Pours water into the test tube in each of five rounds. A TestTube touch at step 2, 6, 17, 24 or
 * 31 snaps and tilts the bottle, plays its clip and advances the counter by one. OnWaterDrop then
 * plays the drip particles and runs WaitSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp3WaterBottle : MonoBehaviour
{
    public GameSteps GameSteps;
    public ParticleSystem WaterDrop_PS;
    public GameObject WaterLiquid,TestTube,TestTubeSaltSphere;

    Animation anim;
    MouseTarget2D MouseTarget;
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
       if(GameSteps.GameManag == 2 || GameSteps.GameManag == 6 || GameSteps.GameManag == 17 || GameSteps.GameManag == 24 || GameSteps.GameManag == 31)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(-0.578f, 1.243f, 1.2088f);
                transform.rotation = Quaternion.Euler(0, 0, -3.972f);
                anim.Play("exp3Water_TestTube Anim");
                GameSteps.GameManag ++;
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
    /// Timing is measured from the drop. Water shows at 2.5 s, the mix clip starts at 4.5 s, and
    /// the salt sphere hides at 5.5 s. The coroutine stops if this object is deactivated first.
    /// </summary>
    IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(2.5f);
        WaterLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        TestTube.GetComponent<Animation>().Play("exp3TestTube_Mix Anim");
        yield return new WaitForSeconds(1f);
        TestTubeSaltSphere.SetActive(false);
    }
}
