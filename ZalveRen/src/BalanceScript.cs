/*
 * Simulates a digital balance whose reading counts up frame by frame, and checks the readings the
 * user types against it. Update advances a whole part and a thousandths part while one of three
 * mode flags is set, and each mode stops at its own target. Update then writes the same formatted
 * string to both displays. The record handlers compare typed input with that last string and
 * advance the shared experiment step. ResetOnce enforces the order: a crucible record must be
 * followed by OnModeClick, which zeroes the balance, before another crucible record is accepted.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BalanceScript : MonoBehaviour
{

    public GameObject Cup;
    public GameObject CupCanvas;
    public bool StartIncreaseValue;
    public bool StartIncreaseSecondValue;
    public bool StartIncreaseThirdValue;
    public float Speed;
    public float Speed2;
    public float CurrentWeight=0;
    public float CurrentWeightDiv;
    public int CrusableWeight;
    public int CrusableWeightDiv;
    public int CrusableWeightAfterCooling;
    public int CrusableWeightDivAfterCooling;
    public TMP_Text DigitalBalanceText;
    public TMP_Text CupDigitalBalanceText;

    public TMP_InputField CursableWeightText;
    public TMP_InputField BoraxleWeightText;


    public GameObject WrongValue1;
    public GameObject WrongValue2;
    bool ResetOnce = true;
    string text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (StartIncreaseValue)
        {
            // Speed is in thousandths per second. At Speed 300 and 60 frames per second, each
            // frame adds 5 to the fraction.
            CurrentWeightDiv += Time.deltaTime * Speed;
            // Past 990 the fraction wraps to 0 and the whole part gains 1, so the displayed
            // fraction never goes above 990.
            if (CurrentWeightDiv > 990)
            {
                CurrentWeightDiv = 0;
                CurrentWeight += 1;
            }
            // CurrentWeight only moves in steps of 1 from 0, so an exact comparison with the
            // integer target holds. The fraction is then clamped, so a target of 12.500 stops at
            // exactly 12.500 however far the frame overshot.
            if (CurrentWeight == CrusableWeight && CurrentWeightDiv > CrusableWeightDiv)
            {
                CurrentWeightDiv = CrusableWeightDiv;
                StartIncreaseValue = false;
            }
        }
        
        if (StartIncreaseSecondValue)
        {
            CurrentWeightDiv += Time.deltaTime * Speed2;
            if (CurrentWeightDiv > 990)
            {
                CurrentWeightDiv = 0;
                CurrentWeight += 1;
            }
            // This mode stops as soon as the whole part reaches 1 and shows 1.000.
            if (CurrentWeight == 1)
            {
                CurrentWeightDiv = 0;
                StartIncreaseSecondValue = false;
            }
        }
        
        if (StartIncreaseThirdValue)
        {
            CurrentWeightDiv += Time.deltaTime * Speed;
            if (CurrentWeightDiv > 990)
            {
                CurrentWeightDiv = 0;
                CurrentWeight += 1;
            }
            // Only the whole part is compared here. Once it reaches the after-cooling value, the
            // fraction is set straight to its target instead of being counted up to it.
            if (CurrentWeight >= CrusableWeightAfterCooling)
            {
                CurrentWeightDiv = CrusableWeightDivAfterCooling;
                StartIncreaseThirdValue = false;
                
            }
        }

        int newWeightDiv = (int)CurrentWeightDiv;
        // D3 pads the truncated fraction to three digits, so a whole part of 12 and a fraction of
        // 7.9 give "12.007". The record handlers compare typed input against this string.
        text = CurrentWeight.ToString() + "." + (CurrentWeightDiv == 0 ? "000" : newWeightDiv.ToString("D3"));
        DigitalBalanceText.text = text;
        CupDigitalBalanceText.text = text;
    }

    public void ResetValues()
    {
        
            CurrentWeight = 0;
            CurrentWeightDiv = 0;
        
    }
    public void OnModeClick()
    {
        // Acts only after a successful crucible record has set ResetOnce to false, and zeroing
        // here re-arms that record.
        if (ResetOnce)
            return;
        CurrentWeight = 0;
        CurrentWeightDiv = 0;
        ExperimentStepManager.Instance.CurrentStep++;
        ResetOnce = true;
    }
    public void OnCursableWieghtRecord()
    {
        if (ResetOnce == false)
            return;
        // The typed reading must be what the balance shows, three decimals included ("12.500").
        if (CursableWeightText.text == text)
        {
            CursableWeightText.interactable= false;
            WrongValue1.SetActive(false);
            ExperimentStepManager.Instance.CurrentStep++;
            ResetOnce = false;
            return;
        }
        WrongValue1.SetActive(true);
    }
    public void OnBoraxWieghtRecord()
    {
        // Borax recording is accepted only while the step manager reports step 12.
        if (!ExperimentStepManager.Instance.At(12))
            return;
        if (BoraxleWeightText.text == text)
        {
            BoraxleWeightText.interactable = false;
            WrongValue2.SetActive(false);
            ExperimentStepManager.Instance.CurrentStep++;
            CupCanvas.SetActive(false);
            Cup.GetComponent<MouseTarget2D>().enabled = true;
            // Zeroing after the borax record makes the next counting mode start from 0.000.
            ResetValues();
            return;
        }
        WrongValue2.SetActive(true);
    }

}
