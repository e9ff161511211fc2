/*
 * Runs the finger-prick blood test once when the pen is clicked. A raised sample is put down
 * first, and a 2 s delay lets that finish. Then the camera animation and the main animation play.
 * A timed sequence hides the pen, fills the right, middle and left plates, and advances the
 * experiment to step 6. It also marks the sample as O+ on the experiment manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PenScript_BloodTest : MonoBehaviour
{
    public ExpManagerScript_BloodTestNew ExpManager;
    public GameObject Pen;
    public GameObject VirtualCamAnimation;
    public GameObject Animation;
    /// <summary>
    /// Static, so every instance shares it; it is set on the first click and never cleared here.
    /// </summary>
    public static bool UseHisBlood = false;
    public static bool once = false;
    private float DelayTime;
    
    public List<ChooseBloodSampleScript> BloodSamples;

    
    private void OnMouseOver()
    {
        Pen.GetComponent<Outline1>().enabled=true;
    }
    private void OnMouseExit()
    {
        Pen.GetComponent<Outline1>().enabled = false;
    }

    private void OnMouseDown()
    {
        // The static once flag lets the sequence start a single time across all pens.
        if (!once)
        {
            once = true;
            UseHisBlood = true;
            // DelayTime stays 0 unless a sample is raised or pressed, which gives the put-down
            // animation 2 seconds before the camera moves.
            if (ChooseBloodSampleScript.SampleTypeUp != BloodSampleType.None 
                || ChooseBloodSampleScript.SampleTypePressed != BloodSampleType.None)
            {
                DelayTime = 2f;
            }
            DownCurrentUpSample();
            
            StartPickFingerAnim();
        }
    }

    IEnumerator PickFingerAnim()
    {
        
        yield return new WaitForSeconds(DelayTime);
        VirtualCamAnimation.SetActive(true);
        yield return new WaitForSeconds(2);
        
        Animation.SetActive(true);
        
        StartCoroutine(AnimSequence());
        // This runs right after AnimSequence starts, not after it ends, because StartCoroutine
        // returns at the first yield.
        ExpManager.SampleType = BloodSampleType.O_Plus;
    }

    IEnumerator AnimSequence()
    {
        // The timeline from here is: pen hidden at 0.25 s, plates filled at 14, 16 and 18.5 s, pen
        // back at 20 s, and both animation objects off at 20.5 s.
        yield return new WaitForSeconds(.25f);
        DeactivatePen();
        yield return new WaitForSeconds(13.75f);
        FillRightPalte();
        yield return new WaitForSeconds(2f);
        FillMiddlePalte();
        yield return new WaitForSeconds(2.5f);
        FillLeftPalte();
        yield return new WaitForSeconds(1.5f);
        ActivatePen();
        yield return new WaitForSeconds(.5f);
        Animation.SetActive(false);
        VirtualCamAnimation.SetActive(false);

    }

    private void DeactivatePen()
    {
        Pen.SetActive(false);
    }

    private void ActivatePen()
    {
        Pen.SetActive(true);
    }

    private void FillRightPalte()
    {
        ExpManager.RightPlateSample.SetActive(true);
    }

    private void FillMiddlePalte()
    {
        ExpManager.MiddlePlateSample.SetActive(true);
    }

    private void FillLeftPalte()
    {
        ExpManager.LeftPlateSample.SetActive(true);
        // The step moves on only once the last plate is filled.
        ExperimentStepManager.Instance.CurrentStep = 6;
    }

    public void StartPickFingerAnim()
    {
        StartCoroutine(PickFingerAnim());
    }

    public void DownCurrentUpSample()
    {        
        // Only the first sample matching the raised type is put down; if nothing is raised,
        // nothing happens.
        if (ChooseBloodSampleScript.SampleTypeUp!=BloodSampleType.None)
        {
            foreach (var BloodSample in BloodSamples)
            {
                if (BloodSample.SampleType == ChooseBloodSampleScript.SampleTypeUp)
                {
                    StartCoroutine(BloodSample.RunPutDownAnim());
                    break;
                }
            }
        }
    }
}
