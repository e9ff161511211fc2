/*
 * Models a dish holding a metal that reacts when a pipette touches it. A collision with a Pipette
 * shows that pipette's solution mesh, saves the current solution colour and metal material, and
 * counts the drop on the shared Controller. When the Controller raises OnUsedAllDishs, the dish
 * applies the MetalProp entries that match its pipette number. OnResetAllDishs undoes those
 * effects and lets the dish accept a new drop.
 */
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Reaction settings for one solution on this dish's metal. InteractSolutionNumber is matched
/// against the number of the pipette that dropped into the dish.
/// </summary>
[System.Serializable]
public class MetalProp
{
    public string InteractSolutionName;
    public int InteractSolutionNumber;
    public bool HaveBubbels;
    public bool HaveSmoke;
    public bool HaveMaterialChange;
    public bool HaveColorChange;
    public Material NewMetalMaterial;
    public Color NewSolutionColor;
}
public class PetriDish : MonoBehaviour
{
    [SerializeField]
    private int PeterDishNumber;
    [SerializeField]
    private MeshRenderer MetalMaterial;
    [SerializeField]
    private ParticleSystem Smoke;
    [SerializeField]
    private ParticleSystem Bubbels;
    [SerializeField]
    private List<GameObject> PipetteSolution;
    [SerializeField]
    private List<MetalProp> MetalProperties;

    public UnityEvent OnAddSolutionToDish;

    private MeshRenderer CurrentDropedSolution;
    private int currentInteractSolution;
    private Color RefSolutionColor;
    private Material RefrenceMatrial;
    private bool stepStarted;
    private bool  StartChangeColor;
    Controller controller;
    private MetalProp CurrentProp;
    private void Awake()
    {
        // Awake runs before OnEnable, so the controller is found before OnEnable adds the
        // listeners.
        controller = FindObjectOfType<Controller>();
    }
    private void OnEnable()
    {
        controller.OnUsedAllDishs.AddListener(StartAction);
        controller.OnResetAllDishs.AddListener(RestoreColors);
    }
    private void OnDisable()
    {
        controller.OnUsedAllDishs.RemoveListener(StartAction);
        controller.OnResetAllDishs.RemoveListener(RestoreColors);
    }
    void Start()
    {
        
    }
    void Update()
    {
        if (StartChangeColor == false)
            return;
        // Each frame moves the colour 0.1% of the remaining distance, so the speed depends on
        // frame rate. After 1000 frames about 63% of the gap is closed.
        CurrentDropedSolution.material.color = Color.Lerp(CurrentDropedSolution.material.color,
           CurrentProp.NewSolutionColor, 0.001f);
    }
    void OnCollisionEnter(Collision collision)
    {
        // A dish takes one drop only, until RestoreColors clears this flag.
        if (stepStarted)
            return;

        Pipette pipette = collision.transform.GetComponent<Pipette>();
        if (pipette == null)
            return;

        stepStarted = true;
        int pipetteNumber = pipette.GetPiptteNumber();
        // Pipette numbers are 1-based, so pipette 1 shows PipetteSolution[0].
        PipetteSolution[pipetteNumber - 1].SetActive(true);
        CurrentDropedSolution = PipetteSolution[pipetteNumber - 1].GetComponent<MeshRenderer>();
        currentInteractSolution = pipetteNumber;
        
        // Reading .material gives a per-renderer material instance in Unity. The colour and metal
        // material saved here are what RestoreColors puts back.
        SaveRefrenceColor(CurrentDropedSolution.material.color);
        controller.IncreaseCounter();
        // Listeners of OnAddSolutionToDish run 0.3 seconds after the drop.
        Invoke("StartOnAddSolutionAfterTime",0.3f);
    }
    private void StartOnAddSolutionAfterTime()
    {
        OnAddSolutionToDish.Invoke();
    }
    public int GetDishNumber() => PeterDishNumber;

    private void SaveRefrenceColor(Color solution)
    {
        RefSolutionColor = solution;
        RefrenceMatrial = MetalMaterial.material;
    }

    private void StartAction()
    {

        // There is no break, so every matching entry applies its effects and CurrentProp ends as
        // the last match. With no match, no colour change starts and Update stays idle.
        foreach (MetalProp prop in MetalProperties)
        {
            if (prop.InteractSolutionNumber == currentInteractSolution)
            {
                CurrentProp = prop;
                if (prop.HaveMaterialChange)
                {
                    MetalMaterial.material = prop.NewMetalMaterial;
                }
                if (prop.HaveColorChange)
                {
                    StartChangeColor = true;
                }
                if (prop.HaveBubbels)
                {
                    Bubbels.Play();
                }
                if (prop.HaveSmoke)
                {
                    Smoke.Play();
                }
            }
        }
    }
    private void RestoreColors()
    {
        MetalMaterial.material = RefrenceMatrial;
        CurrentDropedSolution.material.color = RefSolutionColor;
        PipetteSolution[currentInteractSolution - 1].SetActive(false);
        Bubbels.Stop();
        Smoke.Stop();
        CurrentProp = null;
        StartChangeColor = false;
        // Clearing this last re-opens OnCollisionEnter for the next drop.
        stepStarted = false;
    }

    public bool GetStepStarted() => stepStarted;
}
