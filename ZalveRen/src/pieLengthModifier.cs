/*
 * Each frame, sets ItemLabel.Direction.Length for the slice in the attached PieInfo from a fixed
 * table: 50, 100 or 150 by category.
 */
using ChartAndGraph;
using System.Collections.Generic;
using UnityEngine;

public class pieLengthModifier : MonoBehaviour {
    private static Dictionary<string, float> LengthDictionary;

    static pieLengthModifier()
    {
        LengthDictionary = new Dictionary<string, float>();
        LengthDictionary["Category 1"] = 50.0f;
        LengthDictionary["Category 2"] = 100.0f;
        LengthDictionary["Category 3"] = 150.0f;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        PieInfo pieInfo = GetComponent<PieInfo>();
        try
        {
            // A category missing from the table throws KeyNotFoundException. The empty catch
            // ignores it and leaves the length unchanged.
            pieInfo.pieObject.ItemLabel.Direction.Length = LengthDictionary[pieInfo.Category];
        }
        catch (System.Exception)
        {}
    }
}
