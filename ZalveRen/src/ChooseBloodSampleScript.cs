/*
 * Lets the player raise one blood tube at a time by clicking it and lower it again. Each move
 * plays the tube's RaiseUp or PutDown clip, picked by its blood-type suffix. All tubes share three
 * statics: CanInteract blocks clicks while any clip runs, SampleTypeUp names the raised tube, and
 * SampleTypePressed names the tube just clicked. Clicking a second tube while one is up lowers the
 * first and then raises the second in one coroutine. The pipette reads SampleTypeUp to pick its
 * sample and later calls RunPutDownAnimForSpecificSample to lower that tube.
 */
using System.Collections;
using Unity.VisualScripting;
using UnityEngine;

public class ChooseBloodSampleScript : MonoBehaviour
{
    [DoNotSerialize]
    public bool IsDown = true;

    [DoNotSerialize]
    public static bool CanInteract = true;

    public BloodSampleType SampleType;

    public BloodSamplesManagerScript BloodSamplesManagerScript;

    /// <summary>
    /// None means no tube is raised; it is set after a raise finishes and cleared after a put-down.
    /// </summary>
    public static BloodSampleType SampleTypeUp = BloodSampleType.None;
    public static BloodSampleType SampleTypePressed = BloodSampleType.None;

    void OnMouseDown()
    {
        // Three cases: with nothing raised, or with this tube raised, this tube toggles; with
        // another tube raised, the lower-then-raise swap starts.
        if (CanInteract && !PenScript_BloodTest.UseHisBlood)
        {
            SampleTypePressed = SampleType;

            CanInteract = false;
            if (SampleTypeUp == BloodSampleType.None)
            {
                UpAndDown();
            }
            else
            {
                if (SampleTypeUp == SampleTypePressed)
                {
                    UpAndDown();
                }
                else
                {
                    StartCoroutine(RunPutDownUpAndRaiseUpDownAnim());
                }
            }
        }
    }

    void UpAndDown()
    {
        if (IsDown)
        {
            StartCoroutine(RunRaiseUpAnim());
            IsDown = false;
        }
        else
        {
            StartCoroutine(RunPutDownAnim());
            IsDown = true;
        }
    }

    IEnumerator RunRaiseUpAnim()
    {
        string AnimClipName = "RaiseUp Anim " + FromSampleTypeToString(SampleType);
        int SampleIndex = BloodSamplesManagerScript.FromSampleTypeToIndex(SampleType);
        BloodSamplesManagerScript.BloodSamples[SampleIndex].GetComponent<Animation>().Play(AnimClipName);

        // After the 2.5 s wait this tube becomes SampleTypeUp. If UseHisBlood became true
        // meanwhile, the tube is lowered at once and clicks stay locked until that put-down ends 2
        // s later.
        yield return new WaitForSeconds(2.5f);

        CanInteract = true;

        SampleTypeUp = SampleType;
        SampleTypePressed = BloodSampleType.None;
        if (PenScript_BloodTest.UseHisBlood)
        {
            StartCoroutine(RunPutDownAnim());
            CanInteract = false;
        }
    }

   public IEnumerator RunPutDownAnim()
    {
        string AnimClipName = "PutDown Anim " + FromSampleTypeToString(SampleType);
        int SampleIndex = BloodSamplesManagerScript.FromSampleTypeToIndex(SampleType);

        BloodSamplesManagerScript.BloodSamples[SampleIndex].GetComponent<Animation>().Play(AnimClipName);

        yield return new WaitForSeconds(2f);

        CanInteract = true;

        SampleTypeUp = BloodSampleType.None;
        SampleTypePressed = BloodSampleType.None;
    }

    IEnumerator RunPutDownUpAndRaiseUpDownAnim()
    {
        string AnimClipName = "PutDown Anim " + FromSampleTypeToString(SampleTypeUp);
        int SampleIndex = BloodSamplesManagerScript.FromSampleTypeToIndex(SampleTypeUp);

        BloodSamplesManagerScript.BloodSamples[SampleIndex].GetComponent<Animation>().Play(AnimClipName);

        yield return new WaitForSeconds(2f);

        SampleTypeUp = BloodSampleType.None;
        // The lowered tube's flag lives on its own component, found through the manager's list at
        // the same index.
        BloodSamplesManagerScript.BloodSamples[SampleIndex].GetComponent<ChooseBloodSampleScript>().IsDown = true;

        if (!PenScript_BloodTest.UseHisBlood)
        {
            string AnimClipName2 = "RaiseUp Anim " + FromSampleTypeToString(SampleTypePressed);
            int SampleIndex2 = BloodSamplesManagerScript.FromSampleTypeToIndex(SampleTypePressed);

            BloodSamplesManagerScript.BloodSamples[SampleIndex2].GetComponent<Animation>().Play(AnimClipName2);

            // The whole swap takes 2 s down plus 2.5 s up, and CanInteract stays false for those
            // 4.5 s.
            yield return new WaitForSeconds(2.5f);

            SampleTypeUp = SampleTypePressed;

            // The lowered tube was marked down above; this sets the clicked tube's own flag.
            if (SampleType == SampleTypeUp)
            {
                IsDown = false;
            }
            else
            {
                IsDown = true;
            }

            CanInteract = true;

            if (PenScript_BloodTest.UseHisBlood)
            {
                StartCoroutine(RunPutDownAnim());
                CanInteract = false;
            }
        }
    }

    public string FromSampleTypeToString(BloodSampleType Type)
    {
        switch (Type)
        {
            case BloodSampleType.A_Plus:
                return "A+";
            case BloodSampleType.A_Minus:
                return "A-";
            case BloodSampleType.B_Plus:
                return "B+";
            case BloodSampleType.B_Minus:
                return "B-";
            case BloodSampleType.AB_Plus:
                return "AB+";
            case BloodSampleType.AB_Minus:
                return "AB-";
            case BloodSampleType.O_Plus:
                return "O+";
            case BloodSampleType.O_Minus:
                return "O-";
        }
        // For example, A_Plus gives the clip "RaiseUp Anim A+"; None and any type not listed yield
        // "None".
        return "None";
    }

    /// <summary>
    /// Same as RunPutDownAnim, but for the type passed in, which hides the SampleType field; the
    /// pipette runs it on the tube it drew from.
    /// </summary>
    public IEnumerator RunPutDownAnimForSpecificSample(BloodSampleType SampleType)
    {
        string AnimClipName = "PutDown Anim " + FromSampleTypeToString(SampleType);
        int SampleIndex = BloodSamplesManagerScript.FromSampleTypeToIndex(SampleType);

        BloodSamplesManagerScript.BloodSamples[SampleIndex].GetComponent<Animation>().Play(AnimClipName);

        yield return new WaitForSeconds(2f);

        CanInteract = true;

        SampleTypeUp = BloodSampleType.None;
        SampleTypePressed = BloodSampleType.None;
    }
}
