/*
 * Moves the wire through steps 17 to 20 on the shared GameSteps.GameManag counter. It first dips
 * into HCL when that cap is off, then touches the Salt tag, then touches the Fire tag while
 * StartFireScript reports the fire active. Each step advances the counter at once and starts a
 * coroutine that turns off MouseTarget and plays an exp4Wire clip. ShowVioltFire activates
 * violit_Fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exp5Wire : MonoBehaviour
{
    public GameSteps GameSteps;
    public GameObject HCL_CAP;
    public StartFire StartFireScript;
    public GameObject violit_Fire;
   
    MouseTarget2D MouseTarget;
    Animation anim;

    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }
    /// <summary>
    /// The three checks re-read the counter but want different tags, so a collision advances at
    /// most one step.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (GameSteps.GameManag == 17)
        {
            if (collision.collider.CompareTag("HCL"))
            {
                if (HCL_CAP.GetComponent<TakeOff>().iamoff == true)
                {
                    StartCoroutine(WireInHCL());
                    GameSteps.GameManag += 1;
                }
            }
        }
        if (GameSteps.GameManag == 18)
        {
            if (collision.collider.CompareTag("Salt"))
            {
                StartCoroutine(WireInSalt());
                GameSteps.GameManag += 1;
            }
        }
        if (GameSteps.GameManag == 19)
        {
            if (collision.collider.CompareTag("Fire"))
            {
                if (StartFireScript.IsFireActive)
                {
                    StartCoroutine(WireInFire());
                    GameSteps.GameManag += 1;
                }
            }
        }
    }
    IEnumerator WireInHCL()
    {
        MouseTarget.enabled = false;
        transform.position = new Vector3(-0.333f, 1.3169f, 1.2055f);
        anim.Play("exp4Wire_HCL Anim");
        yield return new WaitForSeconds(2.2f);
        MouseTarget.enabled = true;
    }

    IEnumerator WireInSalt()
    {
        MouseTarget.enabled = false;
        anim.Play("exp4Wire_Salt Anim");
        yield return new WaitForSeconds(2.2f);
        MouseTarget.enabled = true;
    }
    /// <summary>
    /// This one never turns MouseTarget back on, so the wire stays undraggable after step 20.
    /// </summary>
    IEnumerator WireInFire()
    {
        MouseTarget.enabled = false;
        anim.Play("exp4Wire_Fire Anim");
        yield return new WaitForSeconds(5.8f);
    }
    void ShowVioltFire()
    {
        violit_Fire.SetActive(true);
    }
}
