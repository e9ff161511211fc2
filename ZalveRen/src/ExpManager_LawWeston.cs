using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Serializable]
public class LawWestonTableData
{
    public TMP_Text Rs, L1divL2;
}

public class ExpManager_LawWeston : MonoBehaviour
{
    [Header("Resistance box")]
    public Resistancex1Rotator_LawWeston[] ResistanceDials;

    // The unknown resistance X, in the bridge's gap at the wire's 0 cm end.
    public float UnknownResistance = 10f;

    public List<LawWestonTableData> SortedTableData;

    /// <summary>
    /// The resistance the box is set to: the units dial plus the tens dial.
    /// </summary>
    public float Resistance
    {
        get
        {
            float sum = 0;
            foreach (var dial in ResistanceDials)
                sum += dial.ResistanceValue;
            return sum;
        }
    }

    /// <summary>
    /// The balance length in cm from the wire's 0 cm end, where the galvanometer reads zero:
    /// X / R = L2 / (100 - L2). For example X = 10 and R = 40 give 20.
    /// </summary>
    public float L2
    {
        get { return 100f * UnknownResistance / (UnknownResistance + Resistance); }
    }
}
