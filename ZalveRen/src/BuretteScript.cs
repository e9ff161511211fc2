/*
 * Releases the fused liquid from the burette into the right, middle and left test tubes in turn,
 * driven by flags that Update polls every frame. DropperScript raises StartLiquidFusion. Each
 * fusion coroutine then plays a stage animation and, 5 seconds later, raises a Put flag that lets
 * TestTubeScript place the matching tube and unpause the valve. When that tube is in place and
 * ValveScript reports Opened, the fill coroutine empties one burette part, closes the valve, ends
 * the step and arms the next stage. After the left tube, the reset button is shown instead.
 */
using System.Collections;
using UnityEngine;

public class BuretteScript : MonoBehaviour
{
    public DropperScript DropperScript;
    public ValveScript valveScript;

    public GameObject ValveObject;

    public TestTubeScript TestTubeRight;
    public TestTubeScript TestTubeMiddle;
    public TestTubeScript TestTubeLeft;

    public GameObject TestTubeRightLiquid;
    public GameObject TestTubeMiddleLiquid;
    public GameObject TestTubeLeftLiquid;

    public GameObject BuretteBottomLiquidPart;
    public GameObject BuretteMiddleLiquidPart;
    public GameObject BuretteTopLiquidPart;

    public GameObject TestTubeRightObject;
    public GameObject TestTubeMiddleObject;
    public GameObject TestTubeLeftObject;

    public GameObject BuretteCamera;
    public GameObject MainLiquid;

    /// <summary>
    /// Raised 5 seconds after a fusion stage and read by TestTubeScript to allow placing the
    /// matching tube. Cleared when that tube is filled.
    /// </summary>
    public bool PutRightTestTube;
    public bool PutMiddleTestTube;
    public bool PutLeftTestTube;

    /// <summary>
    /// At most one stage flag is true at a time. Each fusion coroutine clears its own flag, and the
    /// fill before it sets the next one.
    /// </summary>
    public bool FirstFusion = true;
    public bool SecondFusion;
    public bool ThirdFusion;

    public bool FirstFilled;
    public bool SecondFilled;
    public bool ThirdFilled;


    // UI Events
    public MainUIManagerAnimator ArabicUI;
    public MainUIManagerEnglish EnglishUI;
    public ExperimentLanguageManager LanguageManager;


    private void Update()
    {
        // StartLiquidFusion stays true across frames. Each coroutine clears its trigger flag
        // before its first yield, so none is started twice.
        if (DropperScript.StartLiquidFusion)
        {
            if (FirstFusion)
            {
                StartCoroutine(LquidFusion1());
            }
            else if (SecondFusion)
            {
                StartCoroutine(LquidFusion2());
            }
            else if (ThirdFusion)
            {
                StartCoroutine(LquidFusion3());
            }

            // Checked in right, middle, left order with else, so at most one fill starts per
            // frame. Each one needs the valve open.
            if (TestTubeRight.RightTestTubeInPlace && valveScript.Opened)
            {
                StartCoroutine(FillRightTestTube());
            }
            else if (TestTubeMiddle.MiddleTestTubeInPlace && valveScript.Opened)
            {
                StartCoroutine(FillMiddleTestTube());
            }
            else if (TestTubeLeft.LeftTestTubeInPlace && valveScript.Opened)
            {
                StartCoroutine(FillLeftTestTube());
            }
        }
    }

    IEnumerator LquidFusion1()
    {
        FirstFusion = false;
        // Only the first stage turns on the burette camera and hides MainLiquid.
        BuretteCamera.SetActive(true);
        GetComponent<Animation>().Play("Fusion1");

        MainLiquid.SetActive(false);

        yield return new WaitForSeconds(5f);

        PutRightTestTube = true;
    }

    IEnumerator LquidFusion2()
    {
        SecondFusion = false;
        GetComponent<Animation>().Play("Fusion2");

        yield return new WaitForSeconds(5f);

        PutMiddleTestTube = true;
    }

    IEnumerator LquidFusion3()
    {
        ThirdFusion = false;
        GetComponent<Animation>().Play("Fusion3");

        yield return new WaitForSeconds(5f);

        PutLeftTestTube = true;
    }

    IEnumerator FillRightTestTube()
    {
        ExperimentStepManager.Instance.BeginStep();
        // Cleared before the first yield, so Update starts nothing until this coroutine raises the
        // flag again at its end.
        DropperScript.StartLiquidFusion = false;

        // 2 seconds until the tube liquid appears, then 3 more before the burette part is hidden:
        // 5 seconds in all.
        yield return new WaitForSeconds(2f);
        TestTubeRightLiquid.SetActive(true);
        yield return new WaitForSeconds(3f);

        FirstFilled = true;
        BuretteBottomLiquidPart.SetActive(false);
        TestTubeRightObject.GetComponent<MouseTarget2D>().enabled = true;
        TestTubeRight.RightTestTubeInPlace = false;
        PutRightTestTube = false;

        FirstFilled = false;
        valveScript.Opened = false;

        // TestTubeScript gates the middle tube on At(13), the value passed here.
        ExperimentStepManager.Instance.EndStep(13);

        // Arms the second stage. With StartLiquidFusion raised, Update starts LquidFusion2 on the
        // next frame.
        SecondFusion = true;
        DropperScript.StartLiquidFusion = true;
        ValveObject.GetComponent<Animation>().Play("valveClose");
        // Paused stops ValveScript from reacting to clicks until TestTubeScript places the next
        // tube.
        valveScript.Paused = true;
    }

    IEnumerator FillMiddleTestTube()
    {
        ExperimentStepManager.Instance.BeginStep();
        DropperScript.StartLiquidFusion = false;

        yield return new WaitForSeconds(2f);
        TestTubeMiddleLiquid.SetActive(true);
        yield return new WaitForSeconds(3f);

        SecondFilled = true;
        BuretteMiddleLiquidPart.SetActive(false);
        TestTubeMiddleObject.GetComponent<MouseTarget2D>().enabled = true;
        TestTubeMiddle.MiddleTestTubeInPlace = false;
        PutMiddleTestTube = false;

        SecondFilled = false;
        valveScript.Opened = false;

        ExperimentStepManager.Instance.EndStep(14);

        ThirdFusion = true;
        DropperScript.StartLiquidFusion = true;
        ValveObject.GetComponent<Animation>().Play("valveClose");
        valveScript.Paused = true;
    }

    IEnumerator FillLeftTestTube()
    {
        ExperimentStepManager.Instance.BeginStep();
        DropperScript.StartLiquidFusion = false;

        yield return new WaitForSeconds(2f);
        TestTubeLeftLiquid.SetActive(true);
        yield return new WaitForSeconds(3f);

        ThirdFilled = true;
        BuretteTopLiquidPart.SetActive(false);
        TestTubeLeftObject.GetComponent<MouseTarget2D>().enabled = true;
        TestTubeLeft.LeftTestTubeInPlace = false;
        PutLeftTestTube = false;

        ThirdFilled = false;
        valveScript.Opened = false;

        ExperimentStepManager.Instance.EndStep(15);

        // No stage is armed and StartLiquidFusion stays false, so Update starts nothing after
        // this.
        ThirdFusion = false;

        ValveObject.GetComponent<Animation>().Play("valveClose");
        valveScript.Paused = true;

        BuretteCamera.SetActive(false);

        // Only the UI for the current language is told. Any other language shows no reset button.
        if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
        {
            ArabicUI.PlayOpenResetExperimentButton();
        }
        if (LanguageManager.CurrentLanguage == LanguageType.English)
        {
            EnglishUI.PlayOpenResetExperimentButton();
        }
    }
}
