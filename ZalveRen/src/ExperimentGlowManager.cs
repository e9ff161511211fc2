/*
 * Highlights the objects for the current experiment step after a delay. Each _GlowStep lists
 * meshes and arrows for one step number, and Start indexes them by Step in a dictionary. Every
 * frame Update follows ExperimentStepManager.Instance.CurrentStep; a change starts a countdown of
 * Counter seconds, and when it runs out StartGlowAndArrows glows the meshes and shows the arrows.
 * While the step manager reports Running, an active glow is stopped each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class _GlowStep
{
    public int Step;
    public List<GameObject> Meshes;
    public List<GameObject> Arrows;
}

public class ExperimentGlowManager : MonoBehaviour
{
    // ###################################################
    public List<_GlowStep> GlowSteps;

    private int CurrentStep = 0;

    /// <summary>
    /// Starts true so the countdown runs once for the initial step before the step manager ever
    /// changes.
    /// </summary>
    private bool StepChanged = true;

    public float Counter = 15f;

    /// <summary>
    /// Taken from the inspector value of Counter in Start and used to refill Counter after each
    /// expiry.
    /// </summary>
    private float CounterStartValue = 15f;

    private bool StartCounter = false;

    public bool GlowWorking = false;

    private Dictionary<int, _GlowStep> GlowStepsMap = new();
    // ###################################################
    void Start()
    {
        CounterStartValue = Counter;

        for (int i = 0; i < GlowSteps.Count; i++)
        {
            // Dictionary.Add throws on a repeated Step value, so each step number may appear only
            // once in GlowSteps.
            GlowStepsMap.Add(GlowSteps[i].Step, GlowSteps[i]);
        }
    }

    void Update()
    {
        // Runs before the step update below, so it stops the glow of the step that was glowing,
        // even if the step changes this frame.
        if (ExperimentStepManager.Instance.CurrentState == ExperimentStepManager.ExperimentStepState.Running && GlowWorking)
        {
            StopGlowAndArrows();
        }

        if (ExperimentStepManager.Instance.CurrentStep != CurrentStep)
        {
            CurrentStep = ExperimentStepManager.Instance.CurrentStep;
            StepChanged = true;
        }

        if (StepChanged)
        {
            // Counter is not refilled here, so a step change during a running countdown keeps the
            // remaining time, e.g. 6 seconds left stays 6.
            StartCounter = true;
            StepChanged = false;
        }

        if (StartCounter)
        {
            Counter -= Time.deltaTime;
            if (Counter <= 0)
            {
                // Refilled to the start value, e.g. 15, ready for the next step change.
                Counter = CounterStartValue;
                StartCounter = false;
                StartGlowAndArrows();
            }
        }
    }

    // ###############################################
    public void StartGlowAndArrows()
    {
        _GlowStep glowStep = null;
        // Negative step numbers and steps with no _GlowStep entry do nothing and leave GlowWorking
        // unchanged.
        if (CurrentStep >= 0 && GlowStepsMap.TryGetValue(CurrentStep, out var _glowStep))
        {
            glowStep = _glowStep;
        }

        // If glowStep is not null, then start the glow and arrows
        if (glowStep != null)
        {
            // Loop through all the mesh objects and start the glow effect if the GlowVfx component is not null
            for (int i = 0; i < glowStep.Meshes.Count; i++)
            {
                GameObject meshObject = glowStep.Meshes[i];

                if (meshObject.gameObject.GetComponent<GlowVfx>() != null)
                {
                    meshObject.gameObject.GetComponent<GlowVfx>().StartGlow();
                }

                // Only direct children are checked, not deeper descendants.
                foreach (Transform child in meshObject.transform)
                {
                    if (child.gameObject.GetComponent<GlowVfx>() != null)
                    {
                        child.gameObject.GetComponent<GlowVfx>().StartGlow();
                    }
                }
            }

            // Loop through all the arrow objects and set them to active
            for (int i = 0; i < glowStep.Arrows.Count; i++)
            {
                glowStep.Arrows[i].SetActive(true);
            }
            // Lets Update stop this glow once the step manager reports Running.
            GlowWorking = true;
        }
    }
    public void StopGlowAndArrows()
    {
        _GlowStep glowStep = null;
        if (GlowStepsMap.TryGetValue(CurrentStep, out var _glowStep))
        {
            glowStep = _glowStep;
        }

        if (glowStep != null)
        {
            for (int i = 0; i < glowStep.Meshes.Count; i++)
            {
                GameObject meshObject = glowStep.Meshes[i];
                if (glowStep.Meshes[i].gameObject.GetComponent<GlowVfx>() != null)
                {
                    glowStep.Meshes[i].gameObject.GetComponent<GlowVfx>().StopGlow();
                }
                foreach (Transform child in meshObject.transform)
                {
                    if (child.gameObject.GetComponent<GlowVfx>() != null)
                    {
                        child.gameObject.GetComponent<GlowVfx>().StopGlow();
                    }
                }
            }

            for (int i = 0; i < glowStep.Arrows.Count; i++)
            {
                glowStep.Arrows[i].SetActive(false);
            }
        }
        // Cleared even when the current step has no entry, so Update stops calling this after one
        // pass.
        GlowWorking = false;
    }
    // ###################################################
}
