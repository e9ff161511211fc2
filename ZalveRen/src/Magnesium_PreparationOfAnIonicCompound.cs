/*
 * Tracks the balance reading while magnesium sits in the crucible and checks typed readings at
 * GameSteps.GameManag stages 2, 3 and 7. Weight starts at the crucible's CrusableWeightValue; at
 * stage 2, touching the crucible snaps the magnesium in and counts up to 171.7. At stage 3 a
 * matching input fills the magnesium weight field. The holder script calls the count-down and
 * count-up coroutines when it removes and returns the magnesium. At stage 7 a matching input moves
 * to stage 8 and re-enables both objects' MouseTarget2D.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Magnesium_PreparationOfAnIonicCompound : MonoBehaviour
{
    public GameSteps GameSteps;

    [Header("Scripts Ref")]
    public Crusable_PreparationOfAnIonicCompound CrusableScript;

    [Header("Magensuim")]
    public Transform CursablePosRef;
    public Transform MagnesuimCursablePosRef;

    [Header("Balance Wieight")]
    public TMP_Text WeightText;
    /// <summary>
    /// Separate from the crucible script's Weight; it starts from that script's
    /// CrusableWeightValue, not from its displayed reading.
    /// </summary>
    private float Weight;
    public float TextCounterSpeed = 1f;
    public float CrusableWithMagnesuimWeightValue = 171.7f;

    private bool Break;

    [Header("UiTable")]
    public TMP_InputField CrusableWeightWithMagnesuimInputField;
    public TMP_InputField CrusableWeightWithMagnesuimAfterFiringInputField;
    public TMP_InputField MagnesuimWeightInputField;
    public GameObject ErrorMessage;

    [Header("ObjectRefs")]
    public GameObject Crusable;
    private void Start()
    {
        Weight = CrusableScript.CrusableWeightValue;
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Crusable") && GameSteps.GameManag == 2)
        {
            GetComponent<MouseTarget2D>().enabled = false;
            transform.position = MagnesuimCursablePosRef.position;
            transform.rotation = MagnesuimCursablePosRef.rotation;
            transform.localScale = MagnesuimCursablePosRef.localScale;
            StartCoroutine(IncreaseWeightForCrusableWithMagneium(CrusableWithMagnesuimWeightValue));
            GameSteps.GameManag++;
        }
    }

    public IEnumerator IncreaseWeightForCrusableWithMagneium(float Value)
    {
        while (true)
        {
            // Example: from 170.7 to 171.7 takes about 10 steps of 0.1, roughly 1 s; the
            // after-firing target 171.3 is about 6 steps from 170.7.
            if (Weight < Value)
            {
                Weight += 0.1f * TextCounterSpeed;
            }
            else
            {
                Weight = Value;
                Break = true;
            }           
            // Update UI with the rounded value to prevent flickering
            WeightText.text = Weight.ToString("N3");

            if (Break)
            {
                // Break is shared by both counting coroutines, so it is cleared here so that the
                // next count can run past its first step.
                Break = false;
                break;
            }
                
            yield return new WaitForSeconds(0.1f);
        }
    }
    public IEnumerator DecreaseWeightAfterMagnesuimRemoval()
    {
        while (true)
        {
            // Counts down until the reading reaches CrusableWeightValue, then snaps to it exactly.
            if (Weight > CrusableScript.CrusableWeightValue)
            {
                Weight -= 0.1f * TextCounterSpeed;
            }
            else
            {
                Weight = CrusableScript.CrusableWeightValue;
                Break = true;
            }
            // Update UI with the rounded value to prevent flickering
            WeightText.text = Weight.ToString("N3");

            if (Break)
            {
                Break = false;
                break;
            }
                
            yield return new WaitForSeconds(0.1f);
        }

    }

    public void RecordCrusableWithMagnesiumWeight()
    {
        if (GameSteps.GameManag == 3)
        {
            string InpText = CrusableWeightWithMagnesuimInputField.text;
            // Accepts the shown reading with one, two or three decimals, formatted for the current
            // culture.
            if (InpText == Weight.ToString("N1") || InpText == Weight.ToString("N2") || InpText == Weight.ToString("N3"))
            {
                ErrorMessage.SetActive(false);
                CrusableWeightWithMagnesuimInputField.interactable = false;
                GameSteps.GameManag++;
                CalculateMagnesiumWeight();
            }
            else
            {
                ErrorMessage.SetActive(true);
            }
        }
    }
    public void CalculateMagnesiumWeight()
    {
        // Example: 171.7 minus 170.7 is shown as 1.000; it uses the Weight just matched by the
        // input.
        MagnesuimWeightInputField.text = (Weight - CrusableScript.CrusableWeightValue).ToString("N3");
    }

    public void RecordCrusableWithMagnesuimWeightValueAfterFiring()
    {
        if (GameSteps.GameManag == 7)
        {
            string InpText = CrusableWeightWithMagnesuimAfterFiringInputField.text;
            // Compares with the reading after the holder's count-up toward
            // CrusableWithMagnesuimWeightValueAfterFiring.
            if (InpText == Weight.ToString("N1") || InpText == Weight.ToString("N2") || InpText == Weight.ToString("N3"))
            {
                ErrorMessage.SetActive(false);
                CrusableWeightWithMagnesuimAfterFiringInputField.interactable = false;
                GameSteps.GameManag++;
                StartCoroutine(GetEveryThingInStartUpPosition());                
            }
            else
            {
                ErrorMessage.SetActive(true);
            }
        }
    }

    IEnumerator GetEveryThingInStartUpPosition()
    {
        // After 2 s, turns back on the MouseTarget2D components that were disabled when the
        // crucible and the magnesium were placed.
        yield return new WaitForSeconds(2f);
        Crusable.GetComponent<MouseTarget2D>().enabled = true;
        GetComponent<MouseTarget2D>().enabled = true;
    }
}
