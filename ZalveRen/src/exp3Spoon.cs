/*
 * Moves the salt spoon on the shared GameSteps.GameManag counter across five rounds. Touching the
 * Salt tag at 0, 4, 15, 22 or 29 plays the scoop clip and advances. The next TestTube touch, at 1,
 * 5, 16, 23 or 30, plays the pouring clip and advances again. The two checks want different tags,
 * so a collision moves only one step. The three small methods only change visuals.
 */
using UnityEngine;

public class exp3Spoon : MonoBehaviour
{
    public GameSteps GameSteps;
    public GameObject Sphere; 
    public ParticleSystem SaltDrop_PS;
    public GameObject TestTube_SaltSphere;
    Animation anim;
    MouseTarget2D MouseTarget;
    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }


    private void OnCollisionEnter(Collision collision)
    {
        //For Salt Collision
        if(GameSteps.GameManag == 0 || GameSteps.GameManag == 4 || GameSteps.GameManag == 15 || GameSteps.GameManag == 22 || GameSteps.GameManag == 29)
        {
            if (collision.collider.CompareTag("Salt"))
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(0.038f, 1.141f, 1.204f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                anim.Play("exp3Spoon_Salt Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }

      

        //For TestTube Collision
        if (GameSteps.GameManag == 1 || GameSteps.GameManag == 5 || GameSteps.GameManag == 16 || GameSteps.GameManag == 23 || GameSteps.GameManag == 30)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(-0.5f, 1.32100010f, 1.17000008f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                anim.Play("exp3Spoon_TesTube Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }
    }
    void OnSpoonEnterSalt()
    {
        Sphere.SetActive(true);
    }
    /// <summary>
    /// Hands the salt over: the spoon's sphere hides as the test tube's sphere appears.
    /// </summary>
    void OnSpoonDropSalt()
    {
        Sphere.SetActive(false);
        TestTube_SaltSphere.SetActive(true);
    }
    void PlaySaltDrop()
    {
        SaltDrop_PS.Play();
    }
}
