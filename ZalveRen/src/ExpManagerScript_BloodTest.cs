/*
 * Runs one round of a three-plate blood-typing exercise. When none of the three public plate
 * states is UnFilled, Update starts StartEffects once. After five seconds that coroutine turns on
 * the effects camera, raises CanReset and runs the check for the chosen SampleType on each plate;
 * matching plates are marked to dry through autoDry on their MakeBloodDryNew. The next Update sees
 * CanReset and starts a ten-second wait before showing the reset button. ResetExperiment returns
 * plates, samples, pipette, liquid columns and several static flags of other classes to their
 * starting values so the round can be played again.
 */
using System.Collections;
using UnityEngine;

public class ExpManagerScript_BloodTest : MonoBehaviour
{
    [Header("GameSteps")]
    public GameSteps GameSteps;

    [SerializeField,Header("PlateStates")]
    public BloodPlateState RightPlateState;
    public BloodPlateState MiddlePlateState;
    public BloodPlateState LeftPlateState;

    [Header("PlateSamples")]
    public GameObject RightPlateSample;
    public GameObject MiddlePlateSample;
    public GameObject LeftPlateSample;

    /// <summary>
    /// Cached in Start from the three plate samples; ResetExperiment uses them to clear autoDry and
    /// bloodDryAmount.
    /// </summary>
    MakeBloodDryNew RightSampleDry;
    MakeBloodDryNew MiddleSampleDry;
    MakeBloodDryNew LeftSampleDry;
    [Header("LiquidColums")]
    public GameObject Yellow_LC;
    public GameObject Blue_LC;
    public GameObject White_LC;
    /// <summary>
    /// Set by StartEffects and consumed by the next Update, which clears it and starts
    /// ShowResetButton, so the reset delay starts once per round.
    /// </summary>
    bool CanReset;
    /// <summary>
    /// Latches the end check so StartEffects starts only once per round; ResetExperiment clears it.
    /// </summary>
    bool once = false;
    [SerializeField,Header("SampleType")]
    public BloodSampleType SampleType;
    [Header("Pipette")]
    public PipetteScript_BloodTest PipetteScript;
    [Header("BloodEffectCamera")]
    public GameObject EffectsCamera;
    [Header("UI")]
    public GameObject ResetButton;
    [Header("Samples")]
    public BloodSamplesManagerScript SampleManager;
    // Start is called before the first frame update
    void Start()
    {
        //Get Plate Samples Script 
        //Dry Blood Assignment
        RightSampleDry = RightPlateSample.GetComponent<MakeBloodDryNew>();
        MiddleSampleDry = MiddlePlateSample.GetComponent<MakeBloodDryNew>();
        LeftSampleDry = LeftPlateSample.GetComponent<MakeBloodDryNew>();
    }

    // Update is called once per frame
    void Update()
    {
        //Check Game Over
        if (!once)
        {
            // UnFilled is the only state that blocks the end check, so any mix of colours counts,
            // e.g. Yellow, Blue, White or all three White.
            if (RightPlateState != BloodPlateState.UnFilled && MiddlePlateState != BloodPlateState.UnFilled && LeftPlateState != BloodPlateState.UnFilled)
            {
                once = true;
                StartCoroutine(StartEffects());
            }
        }
        if (CanReset)
        {
            CanReset = false;
            StartCoroutine(ShowResetButton());
        }
    }
    IEnumerator ShowResetButton()
    {
        // Counted from the frame all plates were filled, the button appears after about 15
        // seconds: 5 in StartEffects plus these 10.
        yield return new WaitForSeconds(10);
        ResetButton.SetActive(true);
    }
    //Make Blood Dry
    void DryBlood(GameObject BloodPlateSample)
    {
        // Only switches drying on; the drying itself is done by MakeBloodDryNew. The component is
        // looked up on each call instead of using the cached fields.
        BloodPlateSample.GetComponent<MakeBloodDryNew>().autoDry = true;
    }

    IEnumerator StartEffects()
    {
        yield return new WaitForSeconds(5);
        // Raised before the result checks, so the reset countdown starts even when SampleType
        // matches no branch, such as None.
        CanReset = true;
        //Activate Super Glued Camera
        EffectsCamera.SetActive(true);

        //Check Correct Result

        //Check For A+
        if (SampleType == BloodSampleType.A_Plus)
        {
            // Each plate is judged only by its own state; a plate whose colour is not listed for
            // the sample type stays undried.
            A_PlusCheck(RightPlateSample, RightPlateState);
            A_PlusCheck(MiddlePlateSample, MiddlePlateState);
            A_PlusCheck(LeftPlateSample, LeftPlateState);
        }
        //Check For A-
        else if (SampleType == BloodSampleType.A_Minus)
        {
            A_MinusCheck(RightPlateSample, RightPlateState);
            A_MinusCheck(MiddlePlateSample, MiddlePlateState);
            A_MinusCheck(LeftPlateSample, LeftPlateState);
        }
        //Check For B+
        else if (SampleType == BloodSampleType.B_Plus)
        {
            B_PlusCheck(RightPlateSample, RightPlateState);
            B_PlusCheck(MiddlePlateSample, MiddlePlateState);
            B_PlusCheck(LeftPlateSample, LeftPlateState);
        }
        //Check For B-
        else if (SampleType == BloodSampleType.B_Minus)
        {
            B_MinusCheck(RightPlateSample, RightPlateState);
            B_MinusCheck(MiddlePlateSample, MiddlePlateState);
            B_MinusCheck(LeftPlateSample, LeftPlateState);
        }
        //Check For AB+
        else if (SampleType == BloodSampleType.AB_Plus)
        {
            AB_PlusCheck(RightPlateSample, RightPlateState);
            AB_PlusCheck(MiddlePlateSample, MiddlePlateState);
            AB_PlusCheck(LeftPlateSample, LeftPlateState);
        }
        //Check For AB-
        else if (SampleType == BloodSampleType.AB_Minus)
        {
            AB_MinusCheck(RightPlateSample, RightPlateState);
            AB_MinusCheck(MiddlePlateSample, MiddlePlateState);
            AB_MinusCheck(LeftPlateSample, LeftPlateState);
        }
        //Check For O+
        else if (SampleType == BloodSampleType.O_Plus)
        {
            O_PlusCheck(RightPlateSample, RightPlateState);
            O_PlusCheck(MiddlePlateSample, MiddlePlateState);
            O_PlusCheck(LeftPlateSample, LeftPlateState);
        }

        yield return null;
    }


    //A+ Check
    void A_PlusCheck(GameObject PlateSample,BloodPlateState PlateState)
    {
        // For A+, plates filled with Blue or White dry and a Yellow plate stays.
        if(PlateState == BloodPlateState.FilledWithBlue)
        {
          DryBlood(PlateSample);
        }
        else if (PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }
    //A- Check
    void A_MinusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        // For A-, only a Blue plate dries.
        if (PlateState == BloodPlateState.FilledWithBlue)
        {
            DryBlood(PlateSample);
        }
    }
    //B+ Check
    void B_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        // For B+, Yellow or White plates dry and a Blue plate stays.
        if (PlateState == BloodPlateState.FilledWithYellow)
        {
            DryBlood(PlateSample);
        }
        else if (PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }
    //B- Check
    void B_MinusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        // For B-, only a Yellow plate dries.
        if (PlateState == BloodPlateState.FilledWithYellow)
        {
            DryBlood(PlateSample);
        }
    }

    //AB+ Check
    void AB_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        // For AB+, all three colours dry, so every filled plate dries.
        if (PlateState == BloodPlateState.FilledWithYellow)
        {
            DryBlood(PlateSample);
        }
        else if (PlateState == BloodPlateState.FilledWithBlue)
        {
            DryBlood(PlateSample);
        }
        else if (PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
        
    }
    //AB- Check
    void AB_MinusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        // For AB-, Yellow and Blue plates dry and a White plate stays.
        if (PlateState == BloodPlateState.FilledWithYellow)
        {
            DryBlood(PlateSample);
        }
        else if (PlateState == BloodPlateState.FilledWithBlue)
        {
            DryBlood(PlateSample);
        }
    }
    //O+ Check
    void O_PlusCheck(GameObject PlateSample, BloodPlateState PlateState)
    {
        // For O+, only a White plate dries.
        if (PlateState == BloodPlateState.FilledWithWhite)
        {
            DryBlood(PlateSample);
        }
    }

    //Reroll Stuff
    public void ResetExperiment()
    {
        //fix reset on the pen script
        PenScript_BloodTest.once = false;
        // These statics on PenScript_BloodTest are shared by all its instances, so clearing them
        // here resets every pen at once.
        PenScript_BloodTest.UseHisBlood = false;

        //Reset Active States
        EffectsCamera.SetActive(false);
        // Hides what StartEffects showed and the plate samples themselves.
        RightPlateSample.SetActive(false);
        MiddlePlateSample.SetActive(false);
        LeftPlateSample.SetActive(false);

        //Reset Dry States
        RightSampleDry.autoDry = false;
        MiddleSampleDry.autoDry = false;
        LeftSampleDry.autoDry = false;
        // Both the flag and the accumulated amount are cleared, so drying starts again from zero
        // next round.
        RightSampleDry.bloodDryAmount = 0;
        MiddleSampleDry.bloodDryAmount = 0;
        LeftSampleDry.bloodDryAmount = 0;

        //Reset Plate States
        RightPlateState = BloodPlateState.UnFilled;
        // Returning all three plates to UnFilled, together with clearing once below, lets the end
        // check in Update fire again.
        MiddlePlateState = BloodPlateState.UnFilled;
        LeftPlateState = BloodPlateState.UnFilled;

        //Reset SampleBags
        for (int i = 0; i < SampleManager.BloodSamples.Count; i++)
        {
            // Every entry in SampleManager.BloodSamples must carry a ChooseBloodSampleScript, or
            // GetComponent gives null and this line throws.
            SampleManager.BloodSamples[i].GetComponent<ChooseBloodSampleScript>().IsDown = true;
        }

        //Reset Sample States
        SampleType = BloodSampleType.None;
        //Reset SampleBag States
        ChooseBloodSampleScript.SampleTypeUp = BloodSampleType.None;
        // Shared statics on ChooseBloodSampleScript, so the raised and pressed sample are cleared
        // for every bag at once.
        ChooseBloodSampleScript.SampleTypePressed = BloodSampleType.None;

        //Reset Filled States
        
        PipetteScript.Filled = false;

        //Reset Interactions
        ChooseBloodSampleScript.CanInteract = true;

        //Reset Used State
        DropperScript_BloodTest.UsedTypes.Clear();

        //Reset LC's
        Yellow_LC.GetComponent<Animation>().Play("BloodColumnReset Anim");
        // Each liquid column needs an Animation component holding a clip with this exact name.
        Blue_LC.GetComponent<Animation>().Play("BloodColumnReset Anim");
        White_LC.GetComponent<Animation>().Play("BloodColumnReset Anim");
        //reset Game
        once = false;

        this.GameSteps.GameManag = 0;

        // A ShowResetButton wait still running when this is called will show the button again once
        // its delay ends.
        ResetButton.SetActive(false);
    }

}
