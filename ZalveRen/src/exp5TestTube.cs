/*
 * Handles the test tube's own steps. At steps 3, 14, 22 or 30, touching an active fire starts
 * HeatingTestTube and advances. At steps 4, 10, 18 or 26, touching the trash hides the salt, both
 * precipitates and the liquid, and advances. Step 4 follows the first heating, and the others
 * follow the dropper's trash step.
 */
using System.Collections;
using UnityEngine;

public class exp5TestTube : MonoBehaviour
{
    public GameSteps GameSteps;

    public GameObject Sphere;
    public GameObject WhiteGelatinousPercipitate;
    public GameObject WhiteNormalPercipitate;
    public GameObject Liquid;

    public Transform TestTubeFirePositioner;
    public StartFire StartFireScript;

    public GameObject NormalFlame;
    public GameObject DistrotedFlame;

    Animation anim;
    MouseTarget2D MouseTarget;

    public void Start()
    {
        anim = GetComponent<Animation>();
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    public void Update()
    {
        Debug.Log("Game Steps = " + GameSteps.GameManag);
    }
    private void OnCollisionEnter(UnityEngine.Collision collision)
    {
        //flame
        if (GameSteps.GameManag == 3 || GameSteps.GameManag == 14 || GameSteps.GameManag == 22 || GameSteps.GameManag == 30)
        {
            // The step advances at once, while the heating continues in the coroutine for 7 s.
            if (collision.collider.CompareTag("Fire") && StartFireScript.IsFireActive)
            {
                StartCoroutine(HeatingTestTube());
                GameSteps.GameManag += 1;
            }
        }

        if (GameSteps.GameManag == 4 || GameSteps.GameManag == 10 || GameSteps.GameManag == 18 || GameSteps.GameManag == 26)
        {
            if (collision.collider.CompareTag("trash"))
            {
                Sphere.SetActive(false);
                WhiteGelatinousPercipitate.SetActive(false);
                WhiteNormalPercipitate.SetActive(false);
                Liquid.SetActive(false);
                GameSteps.GameManag += 1;
            }
        }
    }

    /// <summary>
    /// Moves the tube onto the flame and shows the distorted flame. The salt is removed after 5 s,
    /// and the normal flame and control return 2 s later.
    /// </summary>
    IEnumerator HeatingTestTube()
    {
        MouseTarget.enabled = false;
        NormalFlame.SetActive(false);
        DistrotedFlame.SetActive(true);
        transform.position = TestTubeFirePositioner.position;
        yield return new WaitForSeconds(5);
        Sphere.SetActive(false);
        yield return new WaitForSeconds(2);
        DistrotedFlame.SetActive(false);
        NormalFlame.SetActive(true);
        MouseTarget.enabled = true;
    }
}
