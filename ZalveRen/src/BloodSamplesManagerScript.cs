/*
 * Converts between the eight blood-sample types and the indices 0 to 7 in both directions. The two
 * switches are inverse tables, so FromSampleTypeToIndex(FromIndexToSampleType(i)) gives back i for
 * every i from 0 to 7. Neither method reads the BloodSamples list, which is filled in the
 * inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodSamplesManagerScript : MonoBehaviour
{
    public List<GameObject> BloodSamples;


    /// <summary>
    /// Args: Index
    /// 0: BloodSampleType.A+
    /// 1: BloodSampleType.A-
    /// 2: BloodSampleType.B+
    /// 3: BloodSampleType.B-
    /// 4: BloodSampleType.AB+
    /// 5: BloodSampleType.AB-
    /// 6: BloodSampleType.O+
    /// 7: BloodSampleType.O-
    /// </summary>
    /// <param name="index"></param>
    /// <returns> BloodSampleType</returns>
    public BloodSampleType FromIndexToSampleType(int index)
    {
        // Any index outside 0 to 7, including negatives such as -1, falls through to the default
        // and yields BloodSampleType.None instead of throwing.
        switch (index)
        {
            case 0:
                return BloodSampleType.A_Plus;

            case 1:
                return BloodSampleType.A_Minus;

            case 2:
                return BloodSampleType.B_Plus;

            case 3:
                return BloodSampleType.B_Minus;

            case 4:
                return BloodSampleType.AB_Plus;

            case 5:
                return BloodSampleType.AB_Minus;

            case 6:
                return BloodSampleType.O_Plus;

            case 7:
                return BloodSampleType.O_Minus;

            default:
                return BloodSampleType.None;
        }
    }

    /// <summary>
    /// Args: BloodSampleType
    /// 0: BloodSampleType.A+
    /// 1: BloodSampleType.A-
    /// 2: BloodSampleType.B+
    /// 3: BloodSampleType.B-
    /// 4: BloodSampleType.AB+
    /// 5: BloodSampleType.AB-
    /// 6: BloodSampleType.O+
    /// 7: BloodSampleType.O-
    /// </summary>
    /// <param name="Type"></param>
    /// <returns> Index</returns>
    public int FromSampleTypeToIndex(BloodSampleType Type)
    {
        // The order matches the index table above. None, or any other value, returns -1, and
        // FromIndexToSampleType maps -1 back to None, so the pair round-trips even for the
        // unmatched case.
        switch (Type)
        {
            case BloodSampleType.A_Plus:
                return 0;

            case BloodSampleType.A_Minus:
                return 1;

            case BloodSampleType.B_Plus:
                return 2;

            case BloodSampleType.B_Minus:
                return 3;

            case BloodSampleType.AB_Plus:
                return 4;

            case BloodSampleType.AB_Minus:
                return 5;

            case BloodSampleType.O_Plus:
                return 6;

            case BloodSampleType.O_Minus:
                return 7;

            default:
                return -1;
        }
    }
}
