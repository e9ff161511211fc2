/*
 * Plays spoon animations as the GS.GameManag step counter allows. Touching a Salt-tagged collider
 * at step 0 plays SpoonAnim3, and touching a Breaker-tagged one at step 2 plays SpoonAnim4 and
 * starts the salt particles. Each hit advances the step by one.
 */
using UnityEngine;

public class SpoonScript2 : MonoBehaviour
{
    public GameSteps GS;
    Animation anim;
    public Animation anim1;
    public ParticleSystem salt;
    public GameObject gob;
    public GameObject gob1;
    public GameObject gob3;
    public UnityEngine.UI.Text UIText;
    public UnityEngine.UI.Text UIText1;

    void Start()
    {
        anim = GetComponent<Animation>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (GS.GameManag == 0 && collision.collider.CompareTag("Salt"))   
        {
            anim.Play("SpoonAnim3");
            GS.GameManag += 1;
        }

        // This is a separate check, but the branch above leaves the step at 1, so one collision
        // never fires both.
        if (GS.GameManag == 2 && collision.collider.CompareTag("Breaker"))
        {
            anim.Play("SpoonAnim4");
            salt.Play();
            GS.GameManag += 1;
        }
    }

    private void Act()
    {
        gob.SetActive(true);
    }

    private void Act1()
    {
        anim1.Play("Mangisom");
    }

    private void DeAct()
    {
        gob.SetActive(false);
    }
}
