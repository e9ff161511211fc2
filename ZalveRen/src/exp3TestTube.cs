/*
 * Handles the test tube's own steps on the shared GameSteps.GameManag counter. Touching trash at
 * 3, 13, 21 or 28 empties the tube: it hides all three spheres and the liquid, puts Liquid_Mat
 * back, and advances. At step 9, touching the Fire tag while StartFireScript reports the fire
 * active heats the tube in HeatingNaoH and moves the counter to 10. Update logs the step every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp3TestTube : MonoBehaviour
{
    public GameObject Sphere;
    public GameObject BrownSphere;
    public GameObject YellowSphere;
    public GameObject Liquid;
    public Material Liquid_Mat;
    public GameSteps GameSteps;
    public Transform TestTubeFirePositioner;
    public StartFire StartFireScript;
    public GameObject NormalFlame,DistortedFire;
    Animation anim;
    MouseTarget2D MouseTarget;
    public void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    public void Update()
    {
        Debug.Log("Game Steps = " + GameSteps.GameManag.ToString());
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(GameSteps.GameManag == 3 || GameSteps.GameManag == 13 || GameSteps.GameManag == 21 ||GameSteps.GameManag == 28)
        {
            if (collision.collider.CompareTag("trash"))
            {
                Sphere.SetActive(false);
                BrownSphere.SetActive(false);
                YellowSphere.SetActive(false);
                // Puts Liquid_Mat back whatever material the liquid had before, so the next round
                // starts untinted.
                Liquid.GetComponent<Renderer>().material = Liquid_Mat;
                Liquid.SetActive(false);
                GameSteps.GameManag ++;
            }
        }
        
        if(GameSteps.GameManag == 9)
        {
            if (collision.collider.CompareTag("Fire"))
            {
                if (StartFireScript.IsFireActive)
                {
                    // StartCoroutine runs HeatingNaoH up to its first wait at once, so the tube is
                    // already at the flame when dragging is turned off. The coroutine turns
                    // dragging back on 2 s later.
                    StartCoroutine(HeatingNaoH());
                    GameSteps.GameManag += 1;
                    MouseTarget.enabled = false;
                }
            }
        }
    }
    IEnumerator HeatingNaoH()
    {
        transform.position = TestTubeFirePositioner.position;
        DistortedFire.SetActive(true);
        NormalFlame.SetActive(false);
        yield return new WaitForSeconds(2f);
        DistortedFire.SetActive(false);
        NormalFlame.SetActive(true);
        MouseTarget.enabled = true;
    }
}
