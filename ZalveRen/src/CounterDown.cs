using UnityEngine;

/// <summary>
/// Counts the oven's Minutes:Seconds down to 0:00, then stops and ends the "StartTimer" animation.
/// </summary>
public class CounterDown : MonoBehaviour
{
    public int Minutes;
    public int Seconds = 59;
    public bool StartCount = false;
    public Animator Anim;
    // Time gathered towards the next whole second.
    float SecondTimer;
    void Update()
    {
        
        if(StartCount)
        {
            // Seconds drops by one for each whole second of game time gathered in SecondTimer.
            SecondTimer += Time.deltaTime;
            Seconds = (Seconds - (int)SecondTimer)%60;
            SecondTimer %= 1f;
            if(Seconds == 0)
            {
                Minutes--;
                Seconds = 59;
            }
            // Going below minute 0 is the end condition; the display then shows 00:00.
            if(Minutes < 0)
            {
                Minutes = 0;
                Seconds = 0;
                StartCount = false;
                Anim.SetBool("StartTimer", false);
            }
        }
    }
}
