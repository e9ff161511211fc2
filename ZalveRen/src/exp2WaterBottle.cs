/*
 * Pours water into the test tube at steps 2 and 12. A TestTube touch snaps and tilts the bottle,
 * plays its clip and advances the counter to 3 or 13. OnWaterDrop then plays the drip particles
 * and starts the timed result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp2WaterBottle : MonoBehaviour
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
       if(GameSteps.GameManag == 2 || GameSteps.GameManag == 12)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(-0.578f, 1.243f, 1.2088f);
                // Tilts the bottle slightly about z before the clip plays.
                transform.rotation = Quaternion.Euler(0, 0, -3.972f);
                anim.Play("exp2Water_TestTube Anim");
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
    /// Timing is measured from the drop. Water shows at 2.5 s, the tube mix clip starts at 4.5 s,
    /// and the salt sphere hides at 5.5 s, so the salt disappears during the mix.
    /// </summary>
    IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(2.5f);
        WaterLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        TestTube.GetComponent<Animation>().Play("exp2TestTube_Mix Anim");
        yield return new WaitForSeconds(1f);
        TestTubeSaltSphere.SetActive(false);
    }
}
