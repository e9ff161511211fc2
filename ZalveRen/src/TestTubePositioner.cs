/*
 * Holds positioner state. Start only sets CurrentPositionedTestTubes to None.
 */
using UnityEngine;

public class TestTubePositioner : MonoBehaviour
{
    public string CurrentPositionedTestTubes;
    public bool IsBusey;
    public bool IsFilled;

    void Start()
    {
        CurrentPositionedTestTubes = "None";
    }
}
