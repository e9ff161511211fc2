/*
 * At step 11, a Breaker contact replays GlassRodAnim and raises the shared counter to 12.
 * AnimEvent starts SaltAnim on anim1, and DeActSalt hides gob and UIgob while showing UIgob1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlassRodAnimtion : MonoBehaviour
{
    public GameSteps GS;
    private Animation anim;
    public Animation anim1;
    public GameObject gob;
    public GameObject UIgob;
    public GameObject UIgob1;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (GS.GameManag == 11)
        {
            if (collision.collider.CompareTag("Breaker"))
            {
                anim.Play("GlassRodAnim");
                GS.GameManag += 1;
            }
        }
    }
    public void AnimEvent()
    {

        anim1.Play("SaltAnim");
    }
    public void DeActSalt()
    {
        gob.SetActive(false);
        UIgob.SetActive(false);
        UIgob1.SetActive(true);
    }
}
