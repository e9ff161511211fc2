/*
 * Moves salt with the spoon. At steps 0, 5, 11, 19 and 27, touching the salt plays the scoop
 * animation and advances the step. At the following step, touching the test tube plays the pouring
 * animation and advances again.
 */
using UnityEngine;

public class exp5Spoon : MonoBehaviour
{
    public GameSteps GameSteps;

    public GameObject Sphere;
    public GameObject TestTube_SaltSphere;

    public ParticleSystem SaltDrop_PS;

    Animation anim;
    MouseTarget2D MouseTarget;

    void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Each check needs a different tag, so one collision advances at most one step, even
        // though the second check sees the new value.
        if (GameSteps.GameManag == 0 || GameSteps.GameManag == 5 || GameSteps.GameManag == 11 || GameSteps.GameManag == 19 || GameSteps.GameManag == 27)
        {
            if (collision.collider.CompareTag("Salt"))
            {
                MouseTarget.enabled = false;
                anim.Play("exp5Spoon_Salt Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }
        //put in test tube
        if (GameSteps.GameManag == 1 || GameSteps.GameManag == 6 || GameSteps.GameManag == 12 || GameSteps.GameManag == 20 || GameSteps.GameManag == 28)
        {
            if (collision.collider.CompareTag("TestTube"))
            {
                MouseTarget.enabled = false;
                anim.Play("exp5Spoon_TesTube Anim");
                GameSteps.GameManag += 1;
                MouseTarget.enabled = true;
            }
        }
    }

    /// <summary>
    /// Shows the salt on the spoon. OnSpoonDropSalt later moves it into the test tube.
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
