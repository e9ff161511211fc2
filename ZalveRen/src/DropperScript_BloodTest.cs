/*
 * Acts as a reagent dropper for step 6. Touching the right, middle or left dish while that dish is
 * UnFilled writes this dropper's reagent into the matching state on the experiment manager and
 * plays the drop effects. UsedTypes is static and shared by all droppers, so once a reagent color
 * has filled one dish, ChangePlateState refuses it for every other dish. The manager starts the
 * results once all three states leave UnFilled, and its ResetExperiment clears UsedTypes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropperScript_BloodTest : MonoBehaviour
{
    [Header("ParticleSystems")]
    public GameObject Yellow_PS;
    public GameObject Blue_PS;
    public GameObject White_PS;

    [Header("LiquidColums")]
    public GameObject Yellow_LC;
    public GameObject Blue_LC;
    public GameObject White_LC;

    /// <summary>
    /// Holds the reagents already tried; only membership is read, so repeated entries change
    /// nothing.
    /// </summary>
    public static List<BloodAntiChemical> UsedTypes = new List<BloodAntiChemical>();

    [Header("SloutionType")]
    public BloodAntiChemical Type;

    [Header("ExpManager")]
    public ExpManagerScript_BloodTestNew ExpManag;

    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.At(6))
        {
            if (collision.collider.CompareTag("RightPlate"))
            {
                // A refused reagent leaves the dish UnFilled, so another dropper can still fill
                // it.
                if (ExpManag.RightPlateState == BloodPlateState.UnFilled)
                {
                    if(ChangePlateState(Type, "Right"))
                    {
                        StartCoroutine(DropChemicalInDish("ChemicalRightPlate Anim"));
                    }
                    // Added whether or not the dish accepted the reagent.
                    UsedTypes.Add(Type);
                }
            }

            if (collision.collider.CompareTag("MiddlePlate"))
            {
                if (ExpManag.MiddlePlateState == BloodPlateState.UnFilled)
                {
                    if (ChangePlateState(Type, "Middle"))
                    {
                        StartCoroutine(DropChemicalInDish("ChemicalMiddlePlate Anim"));
                    }
                    UsedTypes.Add(Type);
                }
            }

            if (collision.collider.CompareTag("LeftPlate"))
            {
                if (ExpManag.LeftPlateState == BloodPlateState.UnFilled)
                {
                    if (ChangePlateState(Type, "Left"))
                    {
                        StartCoroutine(DropChemicalInDish("ChemicalLeftPlate Anim"));
                    }
                    UsedTypes.Add(Type);
                }
            }
        }
    }

    IEnumerator DropChemicalInDish(string AnimationClipName)
    {
        // The particles, the dropper clip and the liquid-column clip all start in the same frame.
        SetActiva_PS();

        gameObject.GetComponent<Animation>().Play(AnimationClipName);

        RunDropLiquidColumnAnim();

        yield return new WaitForSeconds(3);
    }

    void SetActiva_PS()
    {
        // Only the particle system of this dropper's color plays; any other value plays none.
        if (Type == BloodAntiChemical.Yellow)
        {
            Yellow_PS.GetComponent<ParticleSystem>().Play();
        }
        else if (Type == BloodAntiChemical.Blue)
        {
            Blue_PS.GetComponent<ParticleSystem>().Play();
        }
        else if (Type == BloodAntiChemical.White)
        {
            White_PS.GetComponent<ParticleSystem>().Play();
        }
        else return;
    }

    void RunDropLiquidColumnAnim()
    {
        GameObject TempLC = null;
        // Each color has its own column object, and all three play the same clip name.
        switch (Type)
        {
            case BloodAntiChemical.Yellow:
                TempLC = Yellow_LC;
                break;
            case BloodAntiChemical.Blue:
                TempLC = Blue_LC;
                break;
            case BloodAntiChemical.White:
                TempLC = White_LC;
                break;
        }

        TempLC.GetComponent<Animation>().Play("DropLiquidColumn Anim");
    }

    /// <summary>
    /// The parameter hides the Type field, and callers pass the field. Example: a Blue dropper on
    /// the middle dish with UsedTypes [Yellow] finds no match, sets MiddlePlateState to
    /// FilledWithBlue and returns true; with [Yellow, Blue] it returns false and changes nothing.
    /// </summary>
    bool ChangePlateState(BloodAntiChemical Type, string plate)
    {
        for(int i = 0; i < UsedTypes.Count; i++)
        {
            if (Type == UsedTypes[i])
                return false;
        }


        BloodPlateState PlateState = BloodPlateState.UnFilled;

        switch (Type)
        {
            case BloodAntiChemical.Yellow:
                PlateState = BloodPlateState.FilledWithYellow;
                break;

            case BloodAntiChemical.Blue:
                PlateState = BloodPlateState.FilledWithBlue;
                break;

            case BloodAntiChemical.White:
                PlateState = BloodPlateState.FilledWithWhite;
                break;
        }

        // A plate name other than these three still returns true without changing any state.
        if (plate == "Right")
        {
            ExpManag.RightPlateState = PlateState;
        }
        else if (plate == "Middle")
        {
            ExpManag.MiddlePlateState = PlateState;
        }
        else if (plate == "Left")
        {
            ExpManag.LeftPlateState = PlateState;
        }

        return true;
    }
}
