/*
 * Advances the shared step counter when the glass rod touches a Breaker at step 4, 7, 9 or 11,
 * replaying GlassRodAnim each time; at 11 it also hides gob. AnimEvent walks LiqColor through the
 * liquid clips on anim.
 */
using Cinemachine;
using UnityEngine;

public class GlassRoad2 : MonoBehaviour
{
    public GameSteps GS;
    public GameObject gob;
    public Animation anim;
    Animation anim1;
    public int LiqColor;


    // Start is called before the first frame update
    void Start()
    {
        anim1 = GetComponent<Animation>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (GS.GameManag == 4 || GS.GameManag == 7)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim1.Play("GlassRodAnim");

                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 9)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim1.Play("GlassRodAnim");

                GS.GameManag += 1;

            }
        }
        if (GS.GameManag == 11)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim1.Play("GlassRodAnim");

                GS.GameManag += 1;
                gob.SetActive(false);

            }
        }
    }

    void AnimEvent()
    {

        // LiqColor counts calls. At 0 it plays BreakerLiq3, at 1 BreakerLiq4, at 2 nothing, and at
        // 3 BreakerLiq5. From 4 on no branch matches, so later calls do nothing.
        if (LiqColor == 0)
        {
            anim.Play("BreakerLiq3");
            LiqColor += 1;
        }
        else if (LiqColor == 1)
        {
            anim.Play("BreakerLiq4");
            LiqColor += 1;
        }
        else if (LiqColor == 2)
        {
            LiqColor += 1;
        }
        else if (LiqColor == 3)
        {
            anim.Play("BreakerLiq5");
            LiqColor += 1;
        }
    }




 }
