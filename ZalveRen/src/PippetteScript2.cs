/*
 * Moves a pipette through two steps of the shared step counter in GS. Touching distilled water
 * while the counter is 0 moves the pipette to newpos, shows gob and turns off dragging and
 * outlining. Touching the breaker while the counter is 1 plays the pour animations and particles.
 * Animation events put the pipette back and clear the input field.
 */
using TMPro;
using UnityEngine;

public class PippetteScript2 : MonoBehaviour
{
    public GameSteps GS;
    MouseTarget2D MT;
    OutLineManager OLM;
    public Animation anim;
    public Animation anim1;
    public GameObject gob;
    public GameObject gob1;
    public GameObject gob11;
    public GameObject gob2;
    public Vector3 orgin;
    public Vector3 newpos;
    public TMP_InputField InputField1;
    public ParticleSystem Ps;
    void Start()
    {
        MT = GetComponent<MouseTarget2D>();
        OLM = GetComponent<OutLineManager>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Each branch raises the counter, so a second collision with the same tag is ignored.
        if (GS.GameManag == 0 && collision.collider.CompareTag("DistilledW"))
        {
            transform.position = newpos;
            gob.SetActive(true);
            MT.enabled = false;
            OLM.enabled = false;
            GS.GameManag += 1;
        }
        if (GS.GameManag == 1 && collision.collider.CompareTag("Breaker"))
        {
            anim.Play("PipetteAnim(2)-1");
            Ps.Play();
            anim1.Play("BreakerLiq");
            GS.GameManag += 1;
        }
    }
    public void AnimEvent()
    {
        transform.position = orgin;
        MT.enabled = true;
        OLM.enabled = true;
    }
    public void AnimEvent1()
    {
        gob11.SetActive(false);
        gob1.SetActive(false);
        InputField1.text = "";
    }
}
