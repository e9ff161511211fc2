/*
 * Counts down 600 seconds on four TextMeshPro digit fields, then flashes the digits. ResetTimer
 * starts a countdown. Update then subtracts scaled frame time and redraws the digits, replaying
 * the TimerCount animation each frame. Once the timer reaches zero or below, Flash pins it at 0
 * and blinks the digits. The end branch stops the animation, shows gob and advances GS.GameManag
 * only once per started countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TimerCount : MonoBehaviour
{    
    private float timeDuration = 600f;
    private float flashDuration = 1f;
    public float timespeed;
    public GameObject gob;
    public GameObject gob1;
    public Animation anim;
    public GameSteps GS;
    /// <summary>
    /// Stays 0 until ResetTimer is called, so Update flashes the digits from the first frame.
    /// </summary>
    private float timer;
    /// <summary>
    /// Set by ResetTimer; the time-up branch moves the step on once, when a started countdown ends.
    /// </summary>
    private bool counting;
    [SerializeField] private TextMeshProUGUI firstMinute;
    [SerializeField] private TextMeshProUGUI secondMinute;
    [SerializeField] private TextMeshProUGUI separator;
    [SerializeField] private TextMeshProUGUI firstSecond;
    [SerializeField] private TextMeshProUGUI secondSecond;
    private float flashTimer;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(timer > 0) {
            // timespeed scales the countdown: at 1 it runs in real seconds, and at 10 the 600
            // seconds pass in 60.
            timer -= Time.deltaTime * timespeed;
            
            UpdateTimerDisplay(timer);
        } else {
            Flash();
            if (counting) {
                counting = false;
                anim.Stop("TimerCount");
                gob.SetActive(true);
                GS.GameManag++;
                StartCoroutine(Wait());
            }
        }
    }

    public void ResetTimer() {
        timer = timeDuration;
        counting = true;
    }
    
    public void UpdateTimerDisplay(float time) {
        anim.Play("TimerCount");
        float minutes = Mathf.FloorToInt(time / 60);
        float seconds = Mathf.FloorToInt(time % 60);
        // The index 00 reads as 0, giving four digits with no separator: 125 seconds gives minutes
        // 2, seconds 5 and the string 0205.
        string timeString = string.Format("{00:00}{1:00}", minutes, seconds);
        firstMinute.text = timeString[0].ToString();
        secondMinute.text = timeString[1].ToString();
        firstSecond.text = timeString[2].ToString();
        secondSecond.text = timeString[3].ToString();
    }

    public void Flash() {
        if(timer != 0) {
            timer = 0;
            UpdateTimerDisplay(timer);
        }

        // flashTimer cycles over flashDuration: the first half of each cycle hides the digits, the
        // second half shows them, then it resets.
        if(flashTimer <= 0) {
            flashTimer = flashDuration;
        } else if (flashTimer >= flashDuration / 2) {
            flashTimer -= Time.deltaTime;
            SetTextDisplay(false);
        } else {
            flashTimer -= Time.deltaTime;
            SetTextDisplay(true);
        }
        
    }

    public void SetTextDisplay(bool enabled) {
        firstMinute.enabled = enabled;
        secondMinute.enabled = enabled;
        separator.enabled = enabled;
        firstSecond.enabled = enabled;
        secondSecond.enabled = enabled;
    }

    private IEnumerator Wait()
    {
        // Only when the step reached is 23 is gob1 hidden, five seconds later.
        if (GS.GameManag == 23) {
            yield return new WaitForSeconds (5f);
            gob1.SetActive(false);
        }
    }
}
