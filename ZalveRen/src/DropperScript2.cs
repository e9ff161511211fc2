/*
 * Advances the shared GameSteps counter when the dropper touches the expected tagged collider at
 * the expected step. It plays a step-specific clip on its own Animation and, at steps 6, 8 and 10,
 * the PS2 particles. The blocks are separate ifs rather than else-if, but consecutive steps
 * handled here always expect different tags, so one collision moves the counter at most one step.
 * The AnimEvent methods only start particles, clips or objects elsewhere and never change the
 * counter.
 */
using UnityEngine;

public class DropperScript2 : MonoBehaviour
{
    public GameSteps GS;
    /// <summary>
    /// Filled from this GameObject in Start; the other Animation fields are set from outside.
    /// </summary>
    Animation anim;
    public Animation anim1;
    public Animation anim2;
    public Animation anim3;
    public ParticleSystem PS;
    public ParticleSystem PS2;
    public ParticleSystem PS3;
    public ParticleSystem PS4;

    public GameObject gob;
    public GameObject gob2;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // After an HSO contact raises the counter to 3, the step-3 block below wants a Breaker
        // tag, so the same contact goes no further.
        if (GS.GameManag == 2)
        {
            if (collision.collider.CompareTag("HSO"))
            {
                anim.Play("DropAnimlevel2");
                GS.GameManag += 1;

            }
        }

        if (GS.GameManag == 3)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("DropAnimlevel21");
                GS.GameManag += 1;

            }
        }

        // Steps 6, 8 and 10 behave the same: a Breaker contact replays DropAnimlevel21-0 together
        // with PS2. Steps 4, 7 and 9 have no block here.
        if (GS.GameManag == 6)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("DropAnimlevel21-0");
                PS2.Play();
                GS.GameManag += 1;

            }
        }

        if (GS.GameManag == 8)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("DropAnimlevel21-0");
                PS2.Play();
                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 10)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("DropAnimlevel21-0");
                PS2.Play();
                GS.GameManag += 1;

            }
        }

        // Step 5 is tested after the blocks for 6 to 10, so a Fire contact that reaches 6 cannot
        // also run the step-6 Breaker block in the same call.
        if (GS.GameManag == 5)
        {
            if (collision.collider.CompareTag("Fire"))
            {
                anim.Play("DropAnimlevel22");
                GS.GameManag += 1;
            }
        }
        if (GS.GameManag == 12)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("DropAnimlevel33");
                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 13)
        {
            if (collision.collider.CompareTag("Tube1"))
            {
                anim.Play("DropAnimeLevel222");
                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 14)
        {
            if (collision.collider.CompareTag("Benzaldyhyde"))
            {
                anim.Play("DropAnimeLevel333");

                GS.GameManag += 1;
            }
        }
        if (GS.GameManag == 15)
        {
            if (collision.collider.CompareTag("Tube1"))
            {
                anim.Play("DropAnimeLevel444");

                GS.GameManag += 1;
            }
        }
        // Steps 12 and 17 both replay DropAnimlevel33 on a Breaker contact.
        if (GS.GameManag == 17)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("DropAnimlevel33");
                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 18)
        {
            if (collision.collider.CompareTag("Tube2"))
            {
                anim.Play("DropAnimeLevel222B");

                GS.GameManag += 1;
            }
        }
        if (GS.GameManag == 19)
        {
            if (collision.collider.CompareTag("Acetone"))
            {
                anim.Play("DropAnim2");

                GS.GameManag += 1;
            }
        }
        if (GS.GameManag == 20)
        {
            if (collision.collider.CompareTag("Tube2"))
            {
                anim.Play("DropAnimeLevel222BB");

                GS.GameManag += 1;
            }
        }
    }
    void AnimEvent()
    {
        PS.Play();
        anim1.Play("BreakerLiq2");
    }
    /// <summary>
    /// AnimEvent1 and AnimEvent3 play the two tube-liquid clips on anim2; AnimEvent6 and AnimEvent7
    /// play the same pair on anim3.
    /// </summary>
    void AnimEvent1()
    {
        anim2.Play("TubeLiqAnim");
    }
    void AnimEvent2()
    {
        PS3.Play();
    }
    void AnimEvent3()
    {
        anim2.Play("TubeLiqAnim1");
    }
    void AnimEvent4()
    {
        gob.SetActive(true);
    }
    void AnimEvent5()
    {
        PS4.Play();
    }
    void AnimEvent6()
    {
        anim3.Play("TubeLiqAnim");
    }
    void AnimEvent7()
    {
        anim3.Play("TubeLiqAnim1");
    }
    void AnimEvent8()
    {
        gob2.SetActive(true);
    }
}
