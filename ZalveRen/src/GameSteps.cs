/*
 * Holds the step counter GameManag, which other components read and raise, and runs the start and
 * end events listed for the counter's current value.
 */
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

public class GameSteps : MonoBehaviour
{
    public StepState StepState = StepState.Ready;

    public int GameManag = 0;

    [Header("EventSystem")]
    public List<GameStepsEvent> Events = new List<GameStepsEvent>();
    private Dictionary<int, GameStepsEvent> EventsDic = new Dictionary<int,GameStepsEvent>();

    private bool once = false;
    void Start()
    {
        foreach (var item in Events)
        {
            // Dictionary.Add throws on a repeated Step, so each step number may appear only once
            // in Events.
            EventsDic.Add(item.Step, item);
        }
    }
    public void OnStartStep()
    {
        StepState = StepState.Running;

        once = false;
        if (EventsDic.TryGetValue(GameManag, out GameStepsEvent gameStepsEvent))
        {
            gameStepsEvent.OnStartStepEvent.Invoke();
        }     
    }
    public void OnEndStep() 
    {
        if (EventsDic.TryGetValue(GameManag, out GameStepsEvent gameStepsEvent))
        {
            gameStepsEvent.OnEndStepEvent?.Invoke();
        }
        StepState = StepState.Ready;
        // once limits OnEndStep to one advance per OnStartStep: two calls at step 3 leave the
        // counter at 4.
        if (!once)
		{
            GameManag += 1;
        }             
        once = true;
    }
    public void OnEndStep(int StepNum)
    {
        StepState = StepState.Ready;
        GameManag = StepNum;
        once = true;
    }
}
