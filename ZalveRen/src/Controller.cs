/*
 * Counts calls to IncreaseCounter; every fourth call restarts the step count and raises
 * OnUsedAllDishs four seconds later, while ResetAllDishes raises OnResetAllDishs at once.
 */
using UnityEngine;
using UnityEngine.Events;

public class Controller : MonoBehaviour
{
    private int TotalCounter;
    private int StepCounter;
    public UnityEvent OnUsedAllDishs, OnResetAllDishs;




    public void IncreaseCounter()
    {
        StepCounter++;
        TotalCounter++;
        if (StepCounter >= 4)
        {
            StepCounter = 0;
            Invoke("StartActionAfterTime", 4);
        }
    }

    private void StartActionAfterTime()
    {
        OnUsedAllDishs.Invoke();
    }
    public void ResetAllDishes()
    {
        OnResetAllDishs.Invoke();
    }
}
