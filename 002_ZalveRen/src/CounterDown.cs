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
    void Update()
    {
        
        if(StartCount)
        {
            // The int cast truncates each frame, so Seconds drops by one per frame instead of by
            // real time.
            Seconds = (int)((Seconds - (Time.deltaTime * 0.01f))%60);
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
