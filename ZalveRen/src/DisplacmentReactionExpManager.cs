/*
 * Tracks which liquid each of four dishes holds and plays the matching reaction once every dish is
 * filled. The pipette scripts write the public Filled flags and _LiquidState values. Update waits
 * until all four flags are true, counts 5 seconds, then turns on the reaction camera and, per
 * plate state, starts particle effects and colour fades. The once flag limits this to a single run
 * until ResetExp. ResetExp restores the colours captured in Start, stops effects, hides every dish
 * liquid and clears flags and states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisplacmentReactionExpManager : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of every fade started by the reaction methods; the 5-second wait in
    /// Update is a separate literal.
    /// </summary>
    public float EffectTime = 5;

    [Header("Iorn Dish Liquids")]
    public GameObject Iorn_MagnesiumSulphate;
    public GameObject Iorn_CopperSulphate;
    public GameObject Iorn_IornSulphate;
    public GameObject Iorn_ZincSulphate;

    [Header("Magnesium Dish Liquids")]
    public GameObject Magnesium_MagnesiumSulphate;
    public GameObject Magnesium_CopperSulphate;
    public GameObject Magnesium_IornSulphate;
    public GameObject Magnesium_ZincSulphate;

    [Header("Copper Dish Liquids")]
    public GameObject Copper_MagnesiumSulphate;
    public GameObject Copper_CopperSulphate;
    public GameObject Copper_IornSulphate;
    public GameObject Copper_ZincSulphate;

    [Header("Zinc Dish Liquids")]
    public GameObject Zinc_MagnesiumSulphate;
    public GameObject Zinc_CopperSulphate;
    public GameObject Zinc_IornSulphate;
    public GameObject Zinc_ZincSulphate;

    [Header("Reactors")]
    public GameObject Iorn;
    public GameObject Magnesium;
    public GameObject Copper;
    public GameObject Zinc;

    [Header("Reaction Camera")]
    public GameObject ReactionVirtualCam;


    [Header("Plates Props")]
    public bool IornPlateFilled;
    public bool MagnesiumPlateFilled, CopperPlateFilled, ZincPlateFilled;


    [Header("Plates SolutionState")]
    public SolutionState IornPlate_LiquidState;
    public SolutionState MagnesiumPlate_LiquidState, CopperPlate_LiquidState, ZincPlate_LiquidState;


    [Header("Solutions Material Colors")]
    Color CopperSulphate_Color;
    Color IornSulphate_Color, ZincSulphate_Color;


    [Header("Reactors Material Colors")]
    Color Iorn_Color;
    Color Zinc_Color, Magnesium_Color;

    [Header("Magnesium Effects")]
    public ParticleSystem Magnesium_Smoke;
    public ParticleSystem Magnesium_Bubbles;

    [Header("Iorn Effects")]
    public ParticleSystem Iorn_Smoke;
    public ParticleSystem Iorn_Bubbles, Iorn_Rust;
    [Header("Zinc Effects")]
    public ParticleSystem Zinc_Smoke;
    public ParticleSystem Zinc_Bubbles, Zinc_Rust;

    [Header("CopperSulphate Case")]
    public Color CopperSulphateWithMagnesiumEndColor;
    public Color ZincWithCopperSulphateEndColor, IornWithCopperSulphateEndColor;
    [Header("ZincSulphate Case")]
    public Color IornWithZincSulphateEndColor;
    [Header("IornSulphate Case")]
    public Color IornSulphateWithMagnesiumEndColor;
    public Color MagnesiumWithIornSulphateEndColor, IornWithIornSulphateEndColor, ZincWithIornSulphateEndColor;


    /// <summary>
    /// Lets Update start the reactions only once per fill; cleared after they start and set again
    /// by ResetExp.
    /// </summary>
    private bool once = true;
    /// <summary>
    /// Time accumulated in Update while all four plates are filled.
    /// </summary>
    private float Seconds;

    /// <summary>
    /// Fades the colour toward TargetColor in 0.1 s steps. Each step lerps from the current colour,
    /// so it closes fraction t of the remaining gap, and the fade speeds up near the end. With
    /// duration 5, t runs 0, 0.02, 0.04 and so on over about 50 steps, and the first step changes
    /// nothing. The last line sets the exact target in case the loop stopped short of it.
    /// </summary>
    IEnumerator LerpMaterialColor(GameObject Object, Color TargetColor, float duration)
    {
        MeshRenderer Renderer = Object.GetComponent<MeshRenderer>();
        float timeElapsed = 0;
        while (timeElapsed < duration)
        {
            float t = timeElapsed / duration;
            Renderer.material.color = Color.Lerp(Renderer.material.color, TargetColor, t);
            // Steps happen every 0.1 s, so elapsed time grows by 0.1 s per step.
            timeElapsed += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        Renderer.material.color = TargetColor;
    }
    /// <summary>
    /// Every 0.3 s moves the colour a fixed fraction, deltaTime * 3, of the remaining gap toward
    /// EndColor; with deltaTime 0.1 each step closes 30%. Color.Lerp clamps that fraction to 0..1,
    /// and 10000 steps last about 3000 seconds unless stopped.
    /// </summary>
    public IEnumerator BlendFormObjectOriginalColorToOtherColor(GameObject Object, Color EndColor, float deltaTime)
    {
        MeshRenderer Renderer = Object.GetComponent<MeshRenderer>();
        for (int i = 0; i < 10000; i++)
        {
            yield return new WaitForSeconds(0.3f);
            Renderer.material.color = Color.Lerp(Renderer.material.color, EndColor, deltaTime * 3f);
        }
    }
    /// <summary>
    /// Same stepping as above, applied to two objects in one coroutine, each toward its own end
    /// colour.
    /// </summary>
    public IEnumerator BlendFormObjectOriginalColorToOtherColor2(
        GameObject Object1, Color EndColor1,
        GameObject Object2, Color EndColor2, float deltaTime)
    {
        MeshRenderer Renderer1 = Object1.GetComponent<MeshRenderer>();
        MeshRenderer Renderer2 = Object2.GetComponent<MeshRenderer>();
        for (int i = 0; i < 10000; i++)
        {
            yield return new WaitForSeconds(0.3f);
            Renderer1.material.color = Color.Lerp(Renderer1.material.color, EndColor1, deltaTime * 3f);
            Renderer2.material.color = Color.Lerp(Renderer2.material.color, EndColor2, deltaTime * 3f);
        }
    }
    /// <summary>
    /// Snapshots the reactors' colours and takes the three sulphate colours from the iron dish's
    /// liquid objects; ResetExp writes those back to every dish's liquid of the same kind.
    /// </summary>
    void Start()
    {
        Zinc_Color = Zinc.GetComponent<MeshRenderer>().material.color;
        Iorn_Color = Iorn.GetComponent<MeshRenderer>().material.color;
        Magnesium_Color = Magnesium.GetComponent<MeshRenderer>().material.color;

        CopperSulphate_Color = Iorn_CopperSulphate.GetComponent<MeshRenderer>().material.color;
        IornSulphate_Color = Iorn_IornSulphate.GetComponent<MeshRenderer>().material.color;
        ZincSulphate_Color = Iorn_ZincSulphate.GetComponent<MeshRenderer>().material.color;
    }

    #region CopperSulphate Sol
    /// <summary>
    /// Called only from Update; here only the iron reactor fades, over EffectTime seconds.
    /// </summary>
    private void CopperSulphateWithIorn()
    {
        StartCoroutine(LerpMaterialColor(Iorn, IornWithCopperSulphateEndColor, EffectTime));
    }
    private void CopperSulphateWithMagnesium()
    {
        Magnesium_Bubbles.Play();
        Magnesium_Smoke.Play();
        StartCoroutine(LerpMaterialColor(Magnesium_CopperSulphate, CopperSulphateWithMagnesiumEndColor, EffectTime));
    }
    private void CopperSulphateWithZn()
    {
        StartCoroutine(LerpMaterialColor(Zinc, ZincWithCopperSulphateEndColor, EffectTime));
    }
    #endregion
    #region ZincSulphate Sol

    /// <summary>
    /// Only bubbles play, with no colour change, so ResetExp's zinc sulphate branch just reapplies
    /// the captured colour.
    /// </summary>
    private void ZnSulphateWithMagnesium()
    {
        Magnesium_Bubbles.Play();
    }
    #endregion

    #region Iorn Sol
    private void IornSulphateWithIorn()
    {
        Iorn_Bubbles.Play();
        StartCoroutine(LerpMaterialColor(Iorn, IornWithIornSulphateEndColor, EffectTime));
    }
    /// <summary>
    /// Fades the magnesium dish's liquid and the magnesium reactor at once, as two independent
    /// coroutines.
    /// </summary>
    private void IornSulphateWithMagnesium()
    {

        Magnesium_Smoke.Play();
        Magnesium_Bubbles.Play();

        StartCoroutine(LerpMaterialColor(Magnesium_IornSulphate, IornSulphateWithMagnesiumEndColor, EffectTime));
        StartCoroutine(LerpMaterialColor(Magnesium, MagnesiumWithIornSulphateEndColor, EffectTime));

    }
    private void IornSulphateWithZn()
    {
        Zinc_Bubbles.Play();
        StartCoroutine(LerpMaterialColor(Zinc, ZincWithIornSulphateEndColor, EffectTime));

    }
    #endregion

    void Update()
    {
        if (!once) return;

        if (IornPlateFilled && MagnesiumPlateFilled && CopperPlateFilled && ZincPlateFilled)
        {
            // Counting continues only while every plate is filled; at 60 fps Seconds passes 5
            // after about 300 frames.
            Seconds += Time.deltaTime;
            if (Seconds > 5)
            {
                ReactionVirtualCam.SetActive(true);
                // Each plate's state picks its reaction; the copper plate has no switch, and
                // states without a case, such as None, start nothing for that plate.
                switch (IornPlate_LiquidState)
                {
                    case SolutionState.CopperSulphate:
                        CopperSulphateWithIorn();
                        break;

                    case SolutionState.IornSulphate:
                        IornSulphateWithIorn();
                        break;
                }
                switch (MagnesiumPlate_LiquidState)
                {
                    case SolutionState.CopperSulphate:
                        CopperSulphateWithMagnesium();
                        break;

                    case SolutionState.ZincSulphate:
                        ZnSulphateWithMagnesium();
                        break;
                    case SolutionState.IornSulphate:
                        IornSulphateWithMagnesium();
                        break;
                }
                switch (ZincPlate_LiquidState)
                {
                    case SolutionState.CopperSulphate:
                        CopperSulphateWithZn();
                        break;

                    case SolutionState.IornSulphate:
                        IornSulphateWithZn();
                        break;
                }


                // Keeps the reactions from restarting every frame until ResetExp sets once back to
                // true.
                once = false;
                Seconds = 0;
            }
        }
    }

    /// <summary>
    /// StopAllCoroutines first ends this component's fades so they cannot overwrite the restored
    /// colours; coroutines running on the pipette objects are not affected.
    /// </summary>
    public void ResetExp()
    {
        for (int i = 0; i < 1; i++)
        {
            StopAllCoroutines();
            //Reset the Obj to their original state
            Iorn.GetComponent<MeshRenderer>().material.color = Iorn_Color;
            Zinc.GetComponent<MeshRenderer>().material.color = Zinc_Color;
            Magnesium.GetComponent<MeshRenderer>().material.color = Magnesium_Color;

            //Reset Particles
            Magnesium_Smoke.Stop();
            Magnesium_Bubbles.Stop();
            Iorn_Smoke.Stop();
            Iorn_Bubbles.Stop();
            Iorn_Rust.Stop();
            Zinc_Smoke.Stop();
            Zinc_Bubbles.Stop();
            Zinc_Rust.Stop();

            //to reset the liquid inside the Liquids dish
            Iorn_MagnesiumSulphate.SetActive(false); Iorn_CopperSulphate.SetActive(false); Iorn_IornSulphate.SetActive(false); Iorn_ZincSulphate.SetActive(false);
            Magnesium_MagnesiumSulphate.SetActive(false); Magnesium_CopperSulphate.SetActive(false); Magnesium_IornSulphate.SetActive(false); Magnesium_ZincSulphate.SetActive(false);
            Copper_MagnesiumSulphate.SetActive(false); Copper_CopperSulphate.SetActive(false); Copper_IornSulphate.SetActive(false); Copper_ZincSulphate.SetActive(false);
            Zinc_MagnesiumSulphate.SetActive(false); Zinc_CopperSulphate.SetActive(false); Zinc_IornSulphate.SetActive(false); Zinc_ZincSulphate.SetActive(false);
            // These switches read the plate states, so they must run before the states are cleared
            // below; each picks the liquid object that gets its captured colour back.
            switch (IornPlate_LiquidState)
            {
                case SolutionState.CopperSulphate:
                    Iorn_CopperSulphate.GetComponent<MeshRenderer>().material.color = CopperSulphate_Color;
                    break;

                case SolutionState.IornSulphate:
                    Iorn_IornSulphate.GetComponent<MeshRenderer>().material.color = IornSulphate_Color;
                    break;
            }
            switch (MagnesiumPlate_LiquidState)
            {
                case SolutionState.CopperSulphate:
                    Magnesium_CopperSulphate.GetComponent<MeshRenderer>().material.color = CopperSulphate_Color;
                    break;

                case SolutionState.ZincSulphate:
                    Magnesium_ZincSulphate.GetComponent<MeshRenderer>().material.color = ZincSulphate_Color;
                    break;
                case SolutionState.IornSulphate:
                    Magnesium_IornSulphate.GetComponent<MeshRenderer>().material.color = IornSulphate_Color;
                    break;
            }
            switch (ZincPlate_LiquidState)
            {
                case SolutionState.CopperSulphate:
                    Zinc_CopperSulphate.GetComponent<MeshRenderer>().material.color = CopperSulphate_Color;
                    break;

                case SolutionState.IornSulphate:
                    Zinc_IornSulphate.GetComponent<MeshRenderer>().material.color = IornSulphate_Color;
                    break;
            }
            // Clearing the flags and states lets the pipettes fill every dish again and rearms
            // Update's trigger.
            IornPlateFilled = false; MagnesiumPlateFilled = false; CopperPlateFilled = false; ZincPlateFilled = false;

            IornPlate_LiquidState = SolutionState.None; MagnesiumPlate_LiquidState = SolutionState.None; CopperPlate_LiquidState = SolutionState.None; ZincPlate_LiquidState = SolutionState.None;

            once = true;
        }
    }
    /// <summary>
    /// None, value 0, is the default for an unfilled dish and matches no case in Update or
    /// ResetExp.
    /// </summary>
    public enum SolutionState
    {
        None = 0,
        MagnesiumSulphate = 1,
        CopperSulphate = 2,
        ZincSulphate = 3,
        IornSulphate = 4
    }
}
