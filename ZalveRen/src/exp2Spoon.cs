/*
 * Moves the salt spoon through two steps of the shared GameSteps.GameManag counter. Touching the
 * MgSo4 tag at step 0 or 10 snaps it into place, plays the scoop clip and advances. Touching the
 * test tube next, at 1 or 11, plays the pouring clip and advances to 2 or 12. The three small
 * methods change only visuals: one shows salt on the spoon, one moves it into the tube, and one
 * plays the falling particles.
 */
using UnityEngine;

public class exp2Spoon : MonoBehaviour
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
        if(GameSteps.GameManag == 0 || GameSteps.GameManag == 10)
        {
            if (collision.collider.CompareTag("MgSo4"))
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(0.038f, 1.141f, 1.204f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                anim.Play("exp2Spoon_Salt Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }

      

        //For TestTube Collision
        if (GameSteps.GameManag == 1 || GameSteps.GameManag == 11)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                transform.position = new Vector3(-0.5f, 1.32100010f, 1.17000008f);
                transform.rotation = Quaternion.Euler(0, 0, 0);
                anim.Play("exp2Spoon_TesTube Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }
    }
    /// <summary>
    /// Must come before OnSpoonDropSalt, which hides this same Sphere.
    /// </summary>
    void OnSpoonEnterSalt()
    {
        Sphere.SetActive(true);
    }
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
