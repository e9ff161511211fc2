/*
 * Drives the oven control panel. The up, down and reset buttons edit either a temperature (0 to
 * 999 in steps of 10) or a minute count, and OnSwitchOn starts a bake on ExperimentStepManager
 * step 7. The exact setting of 130 with 30 minutes advances the step to 8, while a temperature of
 * 999 starts the explosion sequence instead. Once a bake starts, the minutes are handed to the
 * CounterDown component and Update copies its countdown onto the small display. At 00:00 on step
 * 8, Update sets Finished, which OvenScript reads before letting the cup out. While a bake runs,
 * up, down and reset ignore input.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;
using System.Linq;
public class ControlPanelScript : MonoBehaviour
{
    public GameObject ControlPanelCamera;

    /// <summary>
    /// Stays off until StartExplosion turns it on, 5 s into that sequence.
    /// </summary>
    public GameObject ExplosionCamera;
    public ParticleSystem Explosion_PS;

    //Counters
    int Minutes;
    int Seconds = 0;
    double Temp = 0;
    /// <summary>
    /// CurrentTemp and CurrentTime mark which value the up, down and reset buttons edit.
    /// OnSwitchButtonRightAndLeft keeps exactly one of them true, and the panel starts on
    /// temperature.
    /// </summary>
    bool CurrentTemp = true;
    bool CurrentTime;
    /// <summary>
    /// True from a successful OnSwitchOn until Update sees the countdown reach 0:0.
    /// </summary>
    bool On = false;

    //Images
    public GameObject TempImage;
    public GameObject DegreesImage;
    public GameObject TimeImage;
    public GameObject WarningSign;

    //Display
    public TMP_Text TempText;
    public TMP_Text TimeText;
    public GameObject Lamp;

    //SmallTimerDispaly
    public CounterDown SmallTimeScript;
    public TMP_Text SmallTimeText;
    public Animator SmallTimeAnimator;

    //Buttons
    public Button UpButton;
    public Button DownButton;
    public Button ResetButton;
    public Button PowerButton;

    //If timer finished
    public bool Finished;
    /// <summary>
    /// Captured in Start so Update can restore the lamp after OnSwitchOn sets its red channel to 1.
    /// </summary>
    Color LampColor;
    void Start()
    {
        LampColor = Lamp.GetComponent<MeshRenderer>().material.color;
    }

    // Update is called once per frame
    void Update()
    {
        if(On)
        {
            // Only 1 to 9 minutes get a leading zero. Exactly 0:0 ends the bake, and any other
            // case, including 0 minutes with seconds left, is shown without padding.
            if (SmallTimeScript.Minutes <= 9 && SmallTimeScript.Minutes > 0)
            {
                SmallTimeText.text = "0" + SmallTimeScript.Minutes.ToString() + ":" + SmallTimeScript.Seconds.ToString();
            }
            else if (SmallTimeScript.Minutes == 0 && SmallTimeScript.Seconds == 0)
            {
                SmallTimeText.text = "00:00";
                On = false;
                //Change Color from Red to Blue
                Lamp.GetComponent<MeshRenderer>().material.color = LampColor;
                // A bake started at 130 and 30 minutes has advanced the step to 8. A 999 bake
                // leaves it at 7, so Finished stays false on that path.
                if (ExperimentStepManager.Instance.At(8))
                {
                    // CupScript turns this camera on when the cup goes into the oven, and it is
                    // turned off again here when the bake ends.
                    ControlPanelCamera.SetActive(false);
                    //Transition only after clicking on the button
                    Finished = true;
                }
            }
            else
            {
                SmallTimeText.text = SmallTimeScript.Minutes.ToString() + ":" + SmallTimeScript.Seconds.ToString();
            }
        }
    }
    void IncrementTime()
    {
        Seconds += 1;
        // Rolls over at 60, so 2:59 plus one second becomes 3:00.
        if(Seconds > 59)
        {
            Minutes++;
            Seconds = 0;
        }
    }
    void DecrementTime()
    {
        Seconds -= 1;
        // Borrows a minute below 0, so 3:00 minus one second becomes 2:59.
        if (Seconds < 0)
        {
            Minutes--;
            Seconds = 59;
        }
    }


    //Up temp
    public void OnIncreaseUpButton()
    {
        if(On)
        {
            return;
        }

        if (CurrentTemp)
        {
            Temp += 10;
            // The clamp runs after the step, so 990 plus 10 gives 999 rather than 1000. The exact
            // 999 is what OnSwitchOn tests for.
            Temp = Mathf.Clamp((float)Temp, 0, 999);

            TempText.text = Temp.ToString() + ".00";
            // On reaching 100 from below (100, or 109 after stepping down from 999) the readout gains a
            // third digit, so the image is shifted and shrunk to 0.8; stepping down through 100 undoes this.
            if (Temp >= 100 && Temp < 110)
            {
                Vector3 newpos = TempImage.GetComponent<Transform>().position;
                newpos.x -= 0.003f;
                TempImage.GetComponent<Transform>().position = newpos;
                Vector3 newScale = TempImage.GetComponent<Transform>().localScale;
                newScale.x = 0.8f;
                newScale.y = 0.8f;
                newScale.z = 0.8f;
                TempImage.GetComponent<Transform>().localScale = newScale;
            }
            // The warning is re-evaluated on every step, so it follows the value in both
            // directions past 390.
            if(Temp > 390)
            {
                WarningSign.SetActive(true);
            }
            else
            {
                WarningSign.SetActive(false);
            }
        }
        else if (CurrentTime)
        {
            Minutes++;
            // With the value equal to the upper bound, the clamp only sets a floor of 0 and no
            // ceiling.
            Minutes = Mathf.Clamp(Minutes, 0, Minutes);
            // Single-digit minutes get a leading zero, so 5 shows as 05:00 and 12 as 12:00.
            if (Minutes <= 9)
                TimeText.text = "0" + Minutes.ToString() + ":00";
            else
                TimeText.text = Minutes.ToString() + ":00";
        }
    }
    //Down temp
    public void OnDecreaseUpButton()
    {
        if(On)
        {
            return;
        }

        if (CurrentTemp)
        {
            Temp -= 10;
            // 0 minus 10 stays 0, and 999 minus 10 gives 989, which the existing comment's 109 and
            // 99 cases follow from.
            Temp = Mathf.Clamp((float)Temp, 0, 999);

            TempText.text = Temp.ToString() + ".00";
            // Mirror of the shift and scale applied when going up to 100, restoring the original
            // position and a scale of 1 on dropping below 100 (90, or 99 after stepping down from 999).
            if(Temp < 100 && Temp >= 90)
            {
                Vector3 newpos = TempImage.GetComponent<Transform>().position;
                newpos.x += 0.003f;
                TempImage.GetComponent<Transform>().position = newpos;
                Vector3 newScale = TempImage.GetComponent<Transform>().localScale;
                newScale = new Vector3(1, 1, 1);
                TempImage.GetComponent<Transform>().localScale = newScale;
            }
            if (Temp > 390)
            {
                WarningSign.SetActive(true);
            }
            else
            {
                WarningSign.SetActive(false);
            }
        }
        else if (CurrentTime)
        {
            Minutes -= 1;
            // Taking 1 from 0 gives -1, which the clamp returns as 0, so the minute count never
            // goes negative.
            Minutes = Mathf.Clamp(Minutes, 0, Minutes);
            if (Minutes <= 9)
                TimeText.text ="0"+ Minutes.ToString()+  ":00";
            else
            TimeText.text = Minutes.ToString() + ":00";
        }
    }
    //Switch Button
    public void OnSwitchButtonRightAndLeft()
    {
        // Not guarded by On, so the view can be switched during a bake. Only the visible images
        // and the edit target change.
        if(CurrentTemp)
        {
            TempImage.SetActive(false);
            DegreesImage.SetActive(false);
            TimeImage.SetActive(true);
            CurrentTime = true;
            CurrentTemp = false;
        }else if(CurrentTime)
        {
            TimeImage.SetActive(false);
            TempImage.SetActive(true);
            DegreesImage.SetActive(true);
            CurrentTemp = true;
            CurrentTime = false;
        }
    }
    public void OnReset()
    {
        if(On)
        {
            return;
        }

        if (CurrentTemp)
        {
            // Undoes the three-digit shift and scale and hides the warning, as stepping down to 0 would.
            if (Temp >= 100)
            {
                Vector3 newpos = TempImage.GetComponent<Transform>().position;
                newpos.x += 0.003f;
                TempImage.GetComponent<Transform>().position = newpos;
                TempImage.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
            }
            WarningSign.SetActive(false);
            Temp = 0;
            TempText.text = "00.00";
        }else if(CurrentTime)
        {
            Minutes = 0;
            Seconds = 0;
            TimeText.text = "00:00";
        }
    }
    public void OnSwitchOn()
    {
        // Only usable on step 7, which CupScript reaches after the cup is placed and the oven door
        // closes.
        if (!ExperimentStepManager.Instance.At(7))
            return;

        // Passes only for exactly 130 with 30 minutes, or for a temperature at its 999 ceiling.
        // For example, 130 with 20 minutes returns here.
        if ((Temp != 130 || Minutes != 30) && Temp < 999)
        {
            return;
        }

        // The 999 path still needs a non-zero minute count, and On blocks a second start.
        if (!On && Temp != 0 && Minutes != 0)
        {
            UpButton.interactable = false;
            DownButton.interactable = false;
            ResetButton.interactable = false;
            PowerButton.interactable = false;

            // Only the red channel is raised, to 1. Update puts back the colour saved in Start
            // when the countdown ends.
            var color = Lamp.GetComponent<MeshRenderer>().material.color;
            color.r = 1;
            Lamp.GetComponent<MeshRenderer>().material.color = color;

            On = true;
            SmallTimeScript.StartCount = true;
            //Passing the time from the main Display to the timer Display
            SmallTimeScript.Minutes = Minutes;
            if(Minutes<=9)
                SmallTimeText.text = "0" + SmallTimeScript.Minutes.ToString() + ":" + SmallTimeScript.Seconds.ToString();
            else 
                SmallTimeText.text = SmallTimeScript.Minutes.ToString() + ":" + SmallTimeScript.Seconds.ToString();
            // CounterDown sets this animator flag back to false when its minutes run out.
            SmallTimeAnimator.SetBool("StartTimer", true);

            //Tutorial and the explosion
            if (Temp == 130 && Minutes == 30)
                ExperimentStepManager.Instance.CurrentStep++;

            // For the 130 and 30 case, the step was just advanced from 7 to 8. Here Temp can only
            // be 999, which starts the explosion and leaves the step at 7.
            if (Temp >= 999)
                StartCoroutine(StartExplosion());
        }
    }


    [Header("ExplosionPart")]
    public GameObject OvenDoor;
    public GameObject Warning;
    public GameObject Oven;
    public ParticleSystem Explosion;
    public GameObject OutroImage;
    public GameObject TableCanvas;

    /// <summary>
    /// Runs as a timeline: warning animation, 5 s, explosion camera on, 2 s, oven shake, 1.5 s,
    /// particles and camera animation, 2 s, outro video. That is about 10.5 s in all, with the
    /// table canvas and the oven door's outline component switched off first.
    /// </summary>
    IEnumerator StartExplosion()
    {
        TableCanvas.SetActive(false);
        OvenDoor.GetComponent<OutLineManagerS>().enabled = false;
        Warning.GetComponent<Animation>().Play("Warning Anim");
        yield return new WaitForSeconds(5f);

        ExplosionCamera.SetActive(true);
        yield return new WaitForSeconds(2f);

        Oven.GetComponent<Animation>().Play("OvenShaking");
        yield return new WaitForSeconds(1.5f);

        Explosion.Play();
        ExplosionCamera.GetComponent<Animation>().Play("Death Anim");

        yield return new WaitForSeconds(2f);
        OutroImage.SetActive(true);
        OutroImage.GetComponent<VideoPlayer>().Play();

    }
}
