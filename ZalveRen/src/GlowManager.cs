/*
 * Highlights the objects listed for the current game step once that step has lasted TimeToWait
 * seconds. It does this by watching GameSteps.GameManag and counting a timer down each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlowManager : MonoBehaviour
{
}

[System.Serializable]
public class GlowStep
{
    public int Step;
    public List<GlowVfx> ObjectsToGlow = new();
}
public class GlowManagerScript : MonoBehaviour
{
    [Header("GameManager")]
    public GameSteps GameSteps;

    public List<GlowStep> GlowSteps;

    bool RunGlowOnce;
    public float TimeToWait = 20;

    [Header("For Debugging Purpos")]
    public float ReverseTimer;

    public int CurrentStep;

    /// <summary>
    /// Start builds this from GlowSteps, keyed by Step; Dictionary.Add throws if two entries share
    /// a Step.
    /// </summary>
    private Dictionary<int, GlowStep> GlowStepsMap = new Dictionary<int, GlowStep>();
    void Start()
    {
        ResetTimer();
        for (int i =0; i < GlowSteps.Count; i++) 
        {
            
            var item = GlowSteps[i];
            GlowStepsMap.Add(item.Step, item);
        }
    }

    void Update()
    {
        if (ReverseTimer >= 0)
        {
            ReverseTimer -= Time.deltaTime;
        }
        else
        {
            // RunGlowOnce is set even when no entry matches or the state is Idle, so the glow is
            // tried only once per step. A step whose StepState is Idle at timeout gets no glow
            // until the step changes.
            if (!RunGlowOnce)
            {
                RunGlowOnce = true;

                GlowStep _glowStep;

                if (GlowStepsMap.TryGetValue(CurrentStep, out _glowStep))
                {
                    for (int i = 0; i < _glowStep.ObjectsToGlow.Count; i++)
                    {
                        if (GameSteps.StepState != StepState.Idle)
                            _glowStep.ObjectsToGlow[i].StartGlow();
                    }
                }
            }
        }

        if (CurrentStep != GameSteps.GameManag)
        {
            CurrentStep = GameSteps.GameManag;

            ResetTimer();

            RunGlowOnce = false;
        }
    }

    void ResetTimer()
    {
        ReverseTimer = TimeToWait;
    }
}
