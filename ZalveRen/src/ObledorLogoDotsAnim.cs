/*
 * Plays both dot animations each time the timer reaches interpolationPeriod, then pauses the timer
 * for two seconds. With the default 0.1 s, a cycle lasts about 2.1 s.
 */
using System.Collections;
using UnityEngine;

public class ObledorLogoDotsAnim : MonoBehaviour
{
    public float interpolationPeriod = 0.1f;
    private bool StopWatchStart = true;

    public GameObject UpDots, DownDots;
    float time;
    Animation Anim;

    void Update()
    {
        // The timer only advances while no play is waiting out its two seconds.
        time = StopWatchStart ? time + Time.deltaTime : time;

        if (time >= interpolationPeriod)
        {
            time = 0f;

            StartCoroutine(RunMoveAnim());
        }
    }

    IEnumerator RunMoveAnim()
    {
        StopWatchStart = false;
        UpDots.GetComponent<Animation>().Play("MovingDots Anim");
        DownDots.GetComponent<Animation>().Play("MovingDots2 Anim");
        yield return new WaitForSeconds(2);
        StopWatchStart = true;
    }
}
