/*
 * Keeps one step object visible to match the experiment manager's current step. When that step
 * changes to one listed in Steps, Update plays an animation and sets the static swapping flag.
 * SwapSteps then hides the old step's object and shows the new one, and EndSwapping clears the
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class Step
{
    public uint GameManagerStepIndex;
    public GameObject StepGameObject;
    
}

public class StepsSwapper : MonoBehaviour
{
    public List<Step> Steps;
    private Dictionary<uint, Step> StepsMap = new Dictionary<uint, Step>();

    public static bool swapping;
    /// <summary>
    /// Starts at 0, and SwapSteps needs both the old and new steps in the map. So unless index 0 is
    /// listed, the first swap never takes place.
    /// </summary>
    private int GameManagerCurrentStep;

    void Start()
    {
        for (int i = 0; i < Steps.Count; i++)
        {
            // Dictionary.Add throws on a duplicate key, so each GameManagerStepIndex must be
            // unique.
            StepsMap.Add(Steps[i].GameManagerStepIndex, Steps[i]);
        }
    }
    void Update()
    {
        if (Steps.Count > 0)
        {
            bool newStepExist = StepsMap.TryGetValue((uint)ExperimentStepManager.Instance.CurrentStep,out _);

            // Play is called again on every frame until SwapSteps updates GameManagerCurrentStep.
            if ((ExperimentStepManager.Instance.CurrentStep!=GameManagerCurrentStep) && newStepExist)
            { 
                swapping = true;
                GetComponent<Animation>().Play("DefualtStepsAnim");
            }
        }


    }

    public void SwapSteps()
    {
        bool oldStepExist = StepsMap.TryGetValue((uint)GameManagerCurrentStep, out Step oldStep);
        bool newStepExist = StepsMap.TryGetValue((uint)ExperimentStepManager.Instance.CurrentStep, out Step newStep);
        if (oldStepExist && newStepExist)
        { 
            oldStep.StepGameObject.SetActive(false);
            newStep.StepGameObject.SetActive(true);
            GameManagerCurrentStep = ExperimentStepManager.Instance.CurrentStep;
        } 
    }
    public void EndSwapping()
    {
        swapping = false;
    }
}
