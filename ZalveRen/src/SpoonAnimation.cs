/*
 * Advances the shared step counter from 2 to 3 when the spoon touches Salt, and from 3 to 4 when
 * it then touches a Breaker, playing a spoon clip each time. Act, Act1 and DeAct show or hide
 * objects. Act1 also writes 1.0 to both labels and raises clickManager1, which
 * NumberCountAnimation.ResetValue reads.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class SpoonAnimation : MonoBehaviour
{
    public GameSteps GS;
    Animation anim;
    public ParticleSystem salt;

    public GameObject gob;
    public GameObject gob1;
    public GameObject gob3;
    public Text UIText;
    public Text UIText1;
    public int clickManager1;
    public GlowVfx glowscript;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (GS.GameManag == 2)
        {
            if (collision.collider.CompareTag("Salt"))
            {
                anim.Play("SpoonAnim");
                GS.GameManag += 1;
                glowscript.enabled = false;
            }
        }

        // A Salt contact that just reached step 3 fails this Breaker test, so one contact advances
        // only one step.
        if (GS.GameManag == 3)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("SpoonAnim2");
                salt.Play();
                GS.GameManag += 1;
            }
        }
    }
    void Act()
    {
        gob.SetActive(true);
    }
    void Act1()
    {
        gob1.SetActive(true);
        gob3.SetActive(true);
        UIText.text = "1.0";
        UIText1.text = "1.0";
        clickManager1 += 1;
    }
    void DeAct()
    {
        gob.SetActive(false);
    }

 }
