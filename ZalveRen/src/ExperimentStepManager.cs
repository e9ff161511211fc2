using Cinemachine;
using UnityEngine;

/// <summary>
/// The step machine of the newer experiments, shaped like GameSteps: a tool script checks At(step),
/// calls BeginStep while it acts and EndStep when it is done, which moves to the next step.
/// </summary>
public class ExperimentStepManager : MonoBehaviour
{
    public enum ExperimentStepState { Ready, Running }

    public static ExperimentStepManager Instance;

    public CinemachineVirtualCamera VirtualCamera;

    public int CurrentStep { get; set; }

    public ExperimentStepState CurrentState { get; private set; } = ExperimentStepState.Ready;

    void Awake()
    {
        Instance = this;
    }

    public bool At(int step)
    {
        return CurrentStep == step;
    }

    public bool IsCurrentStepRunning()
    {
        return CurrentState == ExperimentStepState.Running;
    }

    public void BeginStep()
    {
        CurrentState = ExperimentStepState.Running;
    }

    public void EndStep()
    {
        EndStep(CurrentStep + 1);
    }

    public void EndStep(int step)
    {
        CurrentState = ExperimentStepState.Ready;
        CurrentStep = step;
    }
}
