/*
 * Activates every object in NextStepObjectsRefs, then advances the step by two, for example from 3
 * to 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class StepsSwitcher : MonoBehaviour
{
    public GameObject[] NextStepObjectsRefs;

    public void SwitchScenes()
    {
        for (int i = 0; i < NextStepObjectsRefs.Length; i++)
        {
            NextStepObjectsRefs[i].SetActive(true);
        }

        ExperimentStepManager.Instance.CurrentStep += 2;
    }
}
