/*
 * Pours water into five salt test tubes in a fixed order. While the bottle is being dragged,
 * touching the tube tagged for the current step (0 copper sulphate through 4 barium chloride)
 * starts that tube's sequence. Each sequence wraps BeginStep and EndStep and switches off dragging
 * of the bottle and the tube while animations play. It then shows the poured liquid, plays the
 * tube's mix animation, hides the tube's sphere and restores dragging. CanInteract keeps a second
 * contact from starting another sequence before the first finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterBottelScript_AtomicEmission : MonoBehaviour
{
    [Header("CopperSulpahet")]
    public ParticleSystem CopperSulphate_Ps;
    public GameObject CopperSulphateTestTube;
    public GameObject CopperSulphateLiquid;
    /// <summary>
    /// Each salt has the same five references: pour particles, the tube, its liquid, the sphere
    /// hidden after mixing, and the material whose colour may tint the liquid.
    /// </summary>
    public GameObject CopperSulphateSpherer;
    public Material CopperSulphateMaterial;

    [Header("LithuimChloride")]
    public ParticleSystem LithuimChloride_Ps;
    public GameObject LithuimChlorideTestTube;
    public GameObject LithuimChlorideLiquid;
    public GameObject LithuimChlorideSpherer;
    public Material LithuimChlorideMaterial;

    [Header("IornChloride")]
    public ParticleSystem IornChloride_Ps;
    public GameObject IornChlorideTestTube;
    public GameObject IornChlorideLiquid;
    public GameObject IornChlorideSpherer;
    public Material IornChlorideMaterial;

    [Header("SoduimChloride")]
    public ParticleSystem SoduimChloride_Ps;
    public GameObject SoduimChlorideTestTube;
    public GameObject SoduimChlorideLiquid;
    public GameObject SoduimChlorideSpherer;
    public Material SoduimChlorideMaterial;

    [Header("BaruimChloride")]
    public ParticleSystem BaruimChloride_Ps;
    public GameObject BaruimChlorideTestTube;
    public GameObject BaruimChlorideLiquid;
    public GameObject BaruimChlorideSpherer;
    public Material BaruimChlorideMaterial;

    public ExperimentLanguageManager LanguageManager;
    public UIManager_AtomicEmmision UIManager;

    public GameObject BaruimCholorideTextArabic;
    public GameObject BaruimCholorideTextEnglish;

    private Animation Anim;
    private MouseTarget2D MouseTarget;
    /// <summary>
    /// Each solution coroutine clears this at its start and sets it again only after EndStep, so it
    /// guards against re-entry in place of a step-manager running check.
    /// </summary>
    private bool CanInteract = true;
    private void Start()
    {
        Anim = GetComponent<Animation>();
        // MouseTarget2D supplies IsDragged for the collision guard and is switched off during
        // pours.
        MouseTarget = GetComponent<MouseTarget2D>();
    }
    void OnCollisionEnter(Collision collision)
    {
        // Only contacts made while the player is dragging the bottle count.
        if (!MouseTarget.IsDragged())
            return;
        // Each branch needs its own tag and step number, so a single contact starts at most one
        // sequence.
        if (collision.collider.CompareTag("CopperSulphate") && ExperimentStepManager.Instance.CurrentStep == 0 && CanInteract == true)
        {
            StartCoroutine(CopperSulpahteSolution());
        }
        if (collision.collider.CompareTag("LithuimChloride") && ExperimentStepManager.Instance.CurrentStep == 1 && CanInteract == true)
        {
            StartCoroutine(LithiumChlorideSolution());
        }
        if (collision.collider.CompareTag("IornChloride") && ExperimentStepManager.Instance.CurrentStep == 2 && CanInteract == true)
        {
            StartCoroutine(IornChlorideSolution());
        }
        if (collision.collider.CompareTag("SoduimChloride") && ExperimentStepManager.Instance.CurrentStep == 3 && CanInteract == true)
        {
            StartCoroutine(SoduimChlorideSolution());
        }
        if (collision.collider.CompareTag("BaruimChloride") && ExperimentStepManager.Instance.CurrentStep == 4 && CanInteract == true)
        {
            StartCoroutine(BaruimChlorideSolution());
        }
    }

    IEnumerator CopperSulpahteSolution()
    {
        ExperimentStepManager.Instance.BeginStep();
        CanInteract = false;
        // Dragging of both objects is off during the pour. The bottle is freed again after the
        // liquid appears, the tube only after the mix finishes.
        MouseTarget.enabled = false;
        CopperSulphateTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("WaterBottel_CopperSulphate Anim");
        // Copper sulphate waits 2 s before the pour particles, where the other four solutions wait
        // 1 s. Each sequence takes 8 s from BeginStep to EndStep, except barium chloride at 10 s.
        yield return new WaitForSeconds(2f);
        CopperSulphate_Ps.Play();
        yield return new WaitForSeconds(2f);
        CopperSulphateLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        MouseTarget.enabled = true;
        CopperSulphateTestTube.GetComponent<Animation>().Play("CopperSulphateMix Anim");
        yield return new WaitForSeconds(1f);
        // Tints the poured liquid with the material's RGB at alpha 0.1. For example, a material
        // colour of (0.2, 0.5, 0.9, 1) gives (0.2, 0.5, 0.9, 0.1).
        Color CopperSulphateColor = CopperSulphateMaterial.color;
        CopperSulphateLiquid.GetComponent<LiquidVolumeFX.LiquidVolume>().liquidColor1
            = new Color(CopperSulphateColor.r, CopperSulphateColor.g, CopperSulphateColor.b, 0.1f);
        CopperSulphateSpherer.SetActive(false);
        yield return new WaitForSeconds(1f);

        CopperSulphateTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
        CanInteract = true;

    }
    IEnumerator LithiumChlorideSolution()
    {
        ExperimentStepManager.Instance.BeginStep();
        CanInteract = false;
        MouseTarget.enabled = false;
        LithuimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("WaterBottel_LithuimChloride Anim");
        yield return new WaitForSeconds(1f);
        LithuimChloride_Ps.Play();
        yield return new WaitForSeconds(2f);
        LithuimChlorideLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        MouseTarget.enabled = true;
        // The mix animation is played on the tube itself, after the bottle has been released for
        // dragging.
        LithuimChlorideTestTube.GetComponent<Animation>().Play("LithiumChlorideMix Anim");
        yield return new WaitForSeconds(2f);
        
        // Unlike copper sulphate and iron chloride, this sequence leaves the LiquidVolume colour
        // as it was.
        LithuimChlorideSpherer.SetActive(false);
        yield return new WaitForSeconds(1f);

        LithuimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
        CanInteract = true;
    }
    IEnumerator IornChlorideSolution()
    {
        ExperimentStepManager.Instance.BeginStep();
        CanInteract = false;
        MouseTarget.enabled = false;
        IornChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("WaterBottel_IronChloride Anim");
        yield return new WaitForSeconds(1f);
        IornChloride_Ps.Play();
        yield return new WaitForSeconds(2f);
        IornChlorideLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        MouseTarget.enabled = true;
        IornChlorideTestTube.GetComponent<Animation>().Play("IornChlorideMix Anim");
        yield return new WaitForSeconds(2f);
        // Same tint as copper sulphate, but with alpha 0.5 instead of 0.1.
        Color IronChlorideColor = IornChlorideMaterial.color;
        IornChlorideLiquid.GetComponent<LiquidVolumeFX.LiquidVolume>().liquidColor1
            = new Color(IronChlorideColor.r, IronChlorideColor.g, IronChlorideColor.b, 0.5f);
        IornChlorideSpherer.SetActive(false);
        yield return new WaitForSeconds(1f);

        IornChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;

        ExperimentStepManager.Instance.EndStep();
        CanInteract = true;
    }
    IEnumerator SoduimChlorideSolution()
    {
        ExperimentStepManager.Instance.BeginStep();
        CanInteract = false;
        MouseTarget.enabled = false;
        SoduimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("WaterBottel_SoduimChloride Anim");
        yield return new WaitForSeconds(1f);
        SoduimChloride_Ps.Play();
        yield return new WaitForSeconds(2f);
        SoduimChlorideLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        MouseTarget.enabled = true;
        SoduimChlorideTestTube.GetComponent<Animation>().Play("SoduimChlorideMix Anim");
        yield return new WaitForSeconds(2f);
        // As with lithium chloride, the sodium chloride liquid colour is not changed here.
        SoduimChlorideSpherer.SetActive(false);
        yield return new WaitForSeconds(1f);

        SoduimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;

        ExperimentStepManager.Instance.EndStep();
        CanInteract = true;
    }
    IEnumerator BaruimChlorideSolution()
    {
        ExperimentStepManager.Instance.BeginStep();
        CanInteract = false;
        MouseTarget.enabled = false;
        // Barium chloride follows the same pattern as the other four, then adds the result text.
        BaruimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("WaterBottel_BaruimChloride Anim");
        yield return new WaitForSeconds(1f);
        BaruimChloride_Ps.Play();
        yield return new WaitForSeconds(2f);
        BaruimChlorideLiquid.SetActive(true);
        yield return new WaitForSeconds(2f);
        MouseTarget.enabled = true;
        BaruimChlorideTestTube.GetComponent<Animation>().Play("BaruimChlorideMix Anim");
        yield return new WaitForSeconds(2f);
        BaruimChlorideSpherer.SetActive(false);
        yield return new WaitForSeconds(1f);



        BaruimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;

            // Shows the barium chloride result text for the current language through UIManager;
            // any language other than Arabic or English shows none.
            if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
            {
                UIManager.ActiveSol(BaruimCholorideTextArabic);
            }
            else if (LanguageManager.CurrentLanguage == LanguageType.English)
            {
                UIManager.ActiveSol(BaruimCholorideTextEnglish);
            }
        // The extra 2 seconds keep the step open after the text appears, before EndStep and
        // CanInteract are reset.
        yield return new WaitForSeconds(2);
        ExperimentStepManager.Instance.EndStep();
        CanInteract = true;
    }

}
