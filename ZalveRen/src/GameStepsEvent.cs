using System;
using UnityEngine.Events;

public enum StepState { Idle, Ready, Running }

/// <summary>
/// The UnityEvents GameSteps fires when its step Step starts and ends.
/// </summary>
[Serializable]
public class GameStepsEvent
{
    public int Step;
    public UnityEvent OnStartStepEvent = new UnityEvent();
    public UnityEvent OnEndStepEvent = new UnityEvent();
}
