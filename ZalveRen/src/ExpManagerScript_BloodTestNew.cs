/*
 * Collects the reagent state of the three dishes, filled in by the droppers, and turns a full set
 * into the test's result display. Update polls until all three are filled, then starts
 * StartEffects once. StartEffects labels and colors each dish by reagent, reveals the labels and
 * turns on the effects camera and pause button. It then marks the dishes that react with the
 * tested blood type for drying, shows that type's table entry, and finally lets the microscope be
 * used. CanReset, raised midway, makes Update start a 20 s timer for the reset button, and
 * ResetExperiment returns tubes, pipette, droppers, dishes and UI to step 0 for another run.
 */
using System.Collections;
using Michsky.MUIP;
using TMPro;
using UnityEngine;

public class ExpManagerScript_BloodTestNew : MonoBehaviour
{
    [SerializeField]
    [Header("PlateStates")]
    public BloodPlateState RightPlateState;
    public BloodPlateState MiddlePlateState;
    public BloodPlateState LeftPlateState;

    [Header("PlateSamples")]
    public GameObject RightPlateSample;
    public GameObject MiddlePlateSample;
    public GameObject LeftPlateSample;

    /// <summary>
    /// Cached in Start from the three sample objects; ResetExperiment uses them to clear the drying
    /// state.
    /// </summary>
    private MakeBloodDryNew RightSampleDry;
    private MakeBloodDryNew MiddleSampleDry;
    private MakeBloodDryNew LeftSampleDry;

    [Header("LiquidColums")]
    public GameObject Yellow_LC;
    public GameObject Blue_LC;
    public GameObject White_LC;

    /// <summary>
    /// One-shot flag: Update clears it in the same frame it starts the reset-button timer.
    /// </summary>
    bool CanReset = false;

    [SerializeField]
    [Header("SampleType")]
    public BloodSampleType SampleType;

    [Header("Pipette")]
    public PipetteScript_BloodTest PipetteScript;

    [Header("BloodEffectCamera")]
    public GameObject EffectsCamera;

    [Header("UI")]
    public GameObject ResetButton;

    [Header("Samples")]
    public BloodSamplesManagerScript SampleManager;

    [Header("Dishes UI")]
    public GameObject LeftDishUILable;
    public GameObject MiddleDishUILable;
    public GameObject RightDishUILable;
    public TMP_Text LeftDishUILableText;
    public TMP_Text MiddleDishUILableText;
    public TMP_Text RightDishUILableText;

    [Header("TableUI")]
    public GameObject APlus;
    public GameObject AMinus;
    public GameObject BPlus;
    public GameObject BMinus;
    public GameObject OPlus;
    public GameObject OMinus;
    public GameObject ABPlus;
    public GameObject ABMinus;

    [Header("TableUI")]
    public TooltipObject tip_APlus;
    public TooltipObject tip_AMinus;
    public TooltipObject tip_BPlus;
    public TooltipObject tip_BMinus;
    public TooltipObject tip_OPlus;
    public TooltipObject tip_OMinus;
    public TooltipObject tip_ABPlus;
    public TooltipObject tip_ABMinus;

    public GameObject PauseButton;

    /// <summary>
    /// Keeps StartEffects from starting again every frame while all dishes stay filled;
    /// ResetExperiment clears it.
    /// </summary>
    bool once = false;

    [Header("MicroScopeScript")]
    public MicroScopeScript_BloodTest MicroScopeScript;

    /// <summary>
    /// Maps reagent color to label: yellow gives "Anti - B", blue "Anti - A" and white "Anti - D";
    /// UnFilled gives "None".
    /// </summary>
    string PlateStateToString(BloodPlateState State)
    {
        if (State == BloodPlateState.FilledWithYellow)
            return "Anti - B";
        else if (State == BloodPlateState.FilledWithBlue)
            return "Anti - A";
        else if (State == BloodPlateState.FilledWithWhite)
            return "Anti - D";

        return "None";
    }
    /// <summary>
    /// Compares against the exact strings from PlateStateToString; "None" leaves the text's color
    /// as it was.
    /// </summary>
    void SetColor(ref TMP_Text text)
    {
        if (text.text == "Anti - B")
            text.color = Color.yellow;
        if (text.text == "Anti - A")
            text.color = Color.blue;
        if (text.text == "Anti - D")
            text.color = Color.white;
    }
    void Start()
    {
        RightSampleDry = RightPlateSample.GetComponent<MakeBloodDryNew>();
        MiddleSampleDry = MiddlePlateSample.GetComponent<MakeBloodDryNew>();
        LeftSampleDry = LeftPlateSample.GetComponent<MakeBloodDryNew>();
    }

    void Update()
    {
        if (!once)
        {
            // All three dishes must hold a reagent; the droppers write these states during step 6.
            if (RightPlateState != BloodPlateState.UnFilled && MiddlePlateState != BloodPlateState.UnFilled && LeftPlateState != BloodPlateState.UnFilled)
            {
                once = true;
                StartCoroutine(StartEffects());
            }
        }

        if (CanReset)
        {
            CanReset = false;
            StartCoroutine(_ShowResetButton());
        }
    }

    /// <summary>
    /// This timer starts about 5 s into StartEffects (3 + 2 s), so the button appears about 25 s
    /// after the dishes are filled. That is also when StartEffects enables the microscope (3 + 2 +
    /// 1 + 19 s).
    /// </summary>
    public IEnumerator _ShowResetButton()
    {
        yield return new WaitForSeconds(20f);
        ResetButton.SetActive(true);
    }

    void DryBlood(GameObject BloodPlateSample)
    {
        // Only raises the autoDry flag on the dish sample's MakeBloodDryNew.
        BloodPlateSample.GetComponent<MakeBloodDryNew>().autoDry = true;
    }
    IEnumerator StartEffects()
    {
        // With no type recorded on the pipette, results are shown for O_Plus.
        SampleType = PipetteScript.SampleType == BloodSampleType.None ? BloodSampleType.O_Plus : PipetteScript.SampleType;

        // Texts and colors are set now, but the labels only become visible 3 s later.
        LeftDishUILableText.text = PlateStateToString(LeftPlateState);
        MiddleDishUILableText.text = PlateStateToString(MiddlePlateState);
        RightDishUILableText.text = PlateStateToString(RightPlateState);

        SetColor(ref LeftDishUILableText);
        SetColor(ref MiddleDishUILableText);
        SetColor(ref RightDishUILableText);

        yield return new WaitForSeconds(3f);

        LeftDishUILable.SetActive(true);
        MiddleDishUILable.SetActive(true);
        RightDishUILable.SetActive(true);

        yield return new WaitForSeconds(2f);

        CanReset = true;

        EffectsCamera.SetActive(true);

        yield return new WaitForSeconds(1f);

        PauseButton.SetActive(true);

        // There is one check per dish, each given that dish's reagent. A check marks a dish when
        // its reagent matches the type: blue for A, yellow for B, white for a plus type. Example:
        // B_Minus marks only a yellow dish.
        if (SampleType == BloodSampleType.A_Plus)
        {
            A_PlusCheck(RightPlateSample, RightPlateState);
            A_PlusCheck(MiddlePlateSample, MiddlePlateState);
            A_PlusCheck(LeftPlateSample, LeftPlateState);

            APlus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.A_Minus)
        {
            A_MinusCheck(RightPlateSample, RightPlateState);
            A_MinusCheck(MiddlePlateSample, MiddlePlateState);
            A_MinusCheck(LeftPlateSample, LeftPlateState);

            AMinus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.B_Plus)
        {
            B_PlusCheck(RightPlateSample, RightPlateState);
            B_PlusCheck(MiddlePlateSample, MiddlePlateState);
            B_PlusCheck(LeftPlateSample, LeftPlateState);

            BPlus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.B_Minus)
        {
            B_MinusCheck(RightPlateSample, RightPlateState);
            B_MinusCheck(MiddlePlateSample, MiddlePlateState);
            B_MinusCheck(LeftPlateSample, LeftPlateState);

            BMinus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.AB_Plus)
        {
            AB_PlusCheck(RightPlateSample, RightPlateState);
            AB_PlusCheck(MiddlePlateSample, MiddlePlateState);
            AB_PlusCheck(LeftPlateSample, LeftPlateState);

            ABPlus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.AB_Minus)
        {
            AB_MinusCheck(RightPlateSample, RightPlateState);
            AB_MinusCheck(MiddlePlateSample, MiddlePlateState);
            AB_MinusCheck(LeftPlateSample, LeftPlateState);

            ABMinus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.O_Plus)
        {
            O_PlusCheck(RightPlateSample, RightPlateState);
            O_PlusCheck(MiddlePlateSample, MiddlePlateState);
            O_PlusCheck(LeftPlateSample, LeftPlateState);

            OPlus.SetActive(true);
        }
        else if (SampleType == BloodSampleType.O_Minus)
        {
            // O_Minus matches no reagent, so no dish is marked and only its table entry shows.
            OMinus.SetActive(true);
        }

        // The result view stays on for 19 s before the camera is turned off and the microscope
        // opens to clicks.
        yield return new WaitForSeconds(19);

        PauseButton.GetComponent<Animator>().Play("HideFreezeButton");
        EffectsCamera.SetActive(false);

        MicroScopeScript.CanCheck = true;
    }

    /// <summary>
    /// A_Plus marks blue and white dishes and leaves a yellow dish alone.
    /// </summary>
    void A_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithBlue || PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }

    void A_MinusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithBlue)
        {
            DryBlood(PlateSample);
        }
    }

    void B_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithYellow || PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }

    void B_MinusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithYellow)
        {
            DryBlood(PlateSample);
        }
    }

    /// <summary>
    /// AB_Plus marks a dish holding any of the three reagents.
    /// </summary>
    void AB_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithYellow || PlateState == BloodPlateState.FilledWithBlue || PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }

    void AB_MinusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithYellow || PlateState == BloodPlateState.FilledWithBlue)
        {
            DryBlood(PlateSample);
        }
    }

    /// <summary>
    /// O_Plus marks only a white dish.
    /// </summary>
    void O_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        if (PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }

    /// <summary>
    /// Puts the scene back to step 0: all tubes down with none raised or pressed, pipette empty,
    /// reagent history cleared, dish samples hidden and undried, and labels and result table
    /// hidden.
    /// </summary>
    public void ResetExperiment()
    {
        MicroScopeScript.CanCheck = false;
        // Undoes the flag the pipette set at pickup.
        PenScript_BloodTest.once = false;

        PauseButton.SetActive(false);
        EffectsCamera.SetActive(false);

        RightPlateSample.SetActive(false);
        MiddlePlateSample.SetActive(false);
        LeftPlateSample.SetActive(false);

        RightSampleDry.autoDry = false;
        MiddleSampleDry.autoDry = false;
        LeftSampleDry.autoDry = false;

        RightSampleDry.bloodDryAmount = 0;
        MiddleSampleDry.bloodDryAmount = 0;
        LeftSampleDry.bloodDryAmount = 0;

        RightPlateState = BloodPlateState.UnFilled;
        MiddlePlateState = BloodPlateState.UnFilled;
        LeftPlateState = BloodPlateState.UnFilled;

        for (int i = 0; i < SampleManager.BloodSamples.Count; i++)
        {
            SampleManager.BloodSamples[i].GetComponent<ChooseBloodSampleScript>().IsDown = true;
        }

        // Must run before SampleType is cleared on the next line, since it shows the tooltip of
        // the type just tested.
        ShowSample(SampleType);
        SampleType = BloodSampleType.None;

        ChooseBloodSampleScript.SampleTypeUp = BloodSampleType.None;
        ChooseBloodSampleScript.SampleTypePressed = BloodSampleType.None;

        // With Filled false, the pipette's Update sets the step from SampleTypeUp again each
        // frame, which stays 0 here since no tube is raised.
        PipetteScript.Filled = false;
        ChooseBloodSampleScript.CanInteract = true;

        // Lets each reagent color be used again in the next run.
        DropperScript_BloodTest.UsedTypes.Clear();

        Yellow_LC.GetComponent<Animation>().Play("BloodColumnReset Anim");
        Blue_LC.GetComponent<Animation>().Play("BloodColumnReset Anim");
        White_LC.GetComponent<Animation>().Play("BloodColumnReset Anim");

        once = false;

        ExperimentStepManager.Instance.CurrentStep = 0;

        LeftDishUILable.SetActive(false);
        MiddleDishUILable.SetActive(false);
        RightDishUILable.SetActive(false);

        APlus.SetActive(false);
        AMinus.SetActive(false);
        BPlus.SetActive(false);
        BMinus.SetActive(false);
        OPlus.SetActive(false);
        OMinus.SetActive(false);
        ABPlus.SetActive(false);
        ABMinus.SetActive(false);

        ResetButton.SetActive(false);

        SampleType = BloodSampleType.None;
        PipetteScript.SampleType = BloodSampleType.None;
    }

    // Show Sample that would be Tested

    void ShowSample(BloodSampleType ChoosedType)
    {
        // When UseHisBlood is set, the flag is consumed and no tooltip shows; otherwise the
        // tooltip of the tested type is shown, and None shows nothing.
        if(PenScript_BloodTest.UseHisBlood == true)
        {
            PenScript_BloodTest.UseHisBlood = false;
            return;
        }

        switch (ChoosedType)
        {
            case BloodSampleType.A_Plus:
                tip_APlus.Show = true;
                break;
            case BloodSampleType.A_Minus:
                tip_AMinus.Show = true;
                break;
            case BloodSampleType.B_Plus:
                tip_BPlus.Show = true;
                break;
            case BloodSampleType.B_Minus:
                tip_BMinus.Show = true;
                break;
            case BloodSampleType.AB_Plus:
                tip_ABPlus.Show = true;
                break;
            case BloodSampleType.AB_Minus:
                tip_ABMinus.Show = true;
                break;
            case BloodSampleType.O_Plus:
                tip_OPlus.Show = true;
                break;
            case BloodSampleType.O_Minus:
                tip_OMinus.Show = true;
                break;
        }
    }
}
